// The start: does the Unity player's part for the first scene. It registers the two scenes the node
// graph hands through (RootManagerStart: a RootManager in mode 1 with a CoreModalControl and the
// SoundManager5 beside it; RootManagerEnd: a RootManager in mode 2), loads RootManagerStart and runs
// frames until Application.Quit or the frame count given on the command line. The other scenes hold layouts,
// which are not written: they load empty, and the log says which was asked for.
using System;
using System.Reflection;
using CoreSystem;
using RootManagers;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Program
{
	/// <summary>What the scene RootManagerStart holds.</summary>
	public static void BuildRootManagerStart()
	{
		var eventSystem = new GameObject("EventSystem").AddComponent<EventSystem>();
		var modal = new GameObject("CoreModalControl");
		modal.SetActive(false);
		CoreModalControl control = modal.AddComponent<CoreModalControl>();
		typeof(CoreModalControl).GetField("m_EventSystemTarget", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(control, eventSystem);
		modal.SetActive(true);
		// Mode 1 stops the sound at every node through SoundManager5.Instance. The first one made
		// stays (DontDestroyOnLoad); the copy each reload of this scene makes destroys itself.
		var sound = new GameObject("SoundManager");
		sound.SetActive(false);
		sound.AddComponent<SoundManager5>().audioMixer = new AudioMixer("coreAudioMixer",
			"Master", "Master/Bgm", "Master/System", "Master/Fx", "Master/Voice", "Master/test", "Master/test/testChild");
		sound.SetActive(true);
		new GameObject("RootManager").AddComponent<RootManager>().mode = 1;
	}

	/// <summary>What the scene RootManagerEnd holds.</summary>
	public static void BuildRootManagerEnd()
	{
		new GameObject("RootManager").AddComponent<RootManager>().mode = 2;
	}

	static int Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : 0;
		Host.RegisterScene("RootManagerStart", BuildRootManagerStart);
		Host.RegisterScene("RootManagerEnd", BuildRootManagerEnd);
		SceneManager.LoadScene("RootManagerStart");
		int run = Host.Run(frames);
		Console.WriteLine("frames run: " + run);
		return 0;
	}
}
