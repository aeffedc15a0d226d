// Stand-in for MsgPack.ObjectPacker (the msgpack-cli packer the game calls): packs an object's
// public members to MessagePack bytes and back, through the MessagePack package's contractless resolver.
using MessagePack;
using MessagePack.Resolvers;

namespace MsgPack
{
	public class ObjectPacker
	{
		static readonly MessagePackSerializerOptions s_Options = MessagePackSerializerOptions.Standard.WithResolver(ContractlessStandardResolver.Instance);

		public byte[] Pack(object o)
		{
			return MessagePackSerializer.Serialize(o.GetType(), o, s_Options);
		}

		public T Unpack<T>(byte[] buf)
		{
			return MessagePackSerializer.Deserialize<T>(buf, s_Options);
		}
	}
}
