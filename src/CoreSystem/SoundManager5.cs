/*
 * A singleton that keeps itself across scene loads and owns several audioDatas channels, each
 * wrapping an AudioSource on this GameObject that is routed to an AudioMixer group: one each for
 * BGM, voice, atoms and test, plus pools of SystemCountMax system channels and FxCountMax effect
 * channels built in Awake. Manager calls pick a channel, and audioDatas.Play stops it, either
 * loads a clip by file name through BinaryLoad or takes a given clip, then starts it and records
 * the name, which later calls compare to skip repeats. A BGM change can fade out through DOTween
 * first, with the next name held in m_playDeley until StopPlayDelayBgm plays it. When
 * GameDatas.Instance exists, each BGM that starts is logged to it.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System.Collections;
using UnityEngine.Audio;

namespace CoreSystem
{
	public class SoundManager5 : MonoBehaviour
	{
		public AudioMixer audioMixer;
		public List<audioDatas> audios;
		public List<audioDatas> audiox;
		
		// Voice
		public audioDatas voice;
		public audioDatas atoms;
		public audioDatas bgm;
		public audioDatas test;
		
		// Fx回数
		private int m_FxCount = 0;
		private int m_SystemCount = 0;
		private AudioMixerGroup MstMixer;
		private AudioMixerGroup BgmMixer;
		private AudioMixerGroup SystemMixer;
		private AudioMixerGroup[] VoiceMixer;
		private AudioMixerGroup FxMixer;
		private AudioMixerGroup TestMixer;
		private AudioMixerGroup TestChildMixer;
		
		// Code
		private string compName = "SoundObject";
		private string m_playDeley = string.Empty;
		public AudioSource bgmAudio;
		// Program
		public static SoundManager5 Instance;
		
		// Const
		public float fadeTime = 1f;
		public int FxCountMax = 5;
		// システムサウンド
		public int SystemCountMax = 3;
		public BinaryLoad.LoadType bgmmodes = BinaryLoad.LoadType.Auto;
		public BinaryLoad.LoadType modes = BinaryLoad.LoadType.Auto;

		// ====================================================================

		public void Awake ()
		{
			// A second manager destroys its own GameObject and returns before touching Instance,
			// so the first manager and its AudioSources are the ones that live on.
			if (Instance != null && Instance != this) {
				Destroy (this.gameObject);
				return;
			}

			Instance = this;
			DontDestroyOnLoad (this.gameObject);

			// 初期化
			audios = new List<audioDatas> ();
			audiox = new List<audioDatas> ();

			// MasterMixer
			MstMixer = audioMixer.FindMatchingGroups("Master")[0];
			BgmMixer = audioMixer.FindMatchingGroups("Bgm")[0];
			SystemMixer = audioMixer.FindMatchingGroups("System")[0];
			FxMixer = audioMixer.FindMatchingGroups("Fx")[0];
			// Every group matching "Voice" is kept, and PlayVoice chooses among them by index.
			VoiceMixer = audioMixer.FindMatchingGroups("Voice");
			TestMixer = audioMixer.FindMatchingGroups("test")[0];
			// The second group matching "test" is the one PlayTest uses when agrp is true.
			TestChildMixer = audioMixer.FindMatchingGroups("test")[1];
			
			// Bgm
			if (bgm == null) {
				// Only BGM is handed an existing AudioSource (bgmAudio). The other channels pass
				// null, so the audioDatas constructor adds a new AudioSource to this GameObject
				// for each of them.
				bgm = new audioDatas (gameObject, "bgm", 1f, bgmAudio, BgmMixer, this);
			}

			// Voice
			if (voice == null) {
				voice = new audioDatas (gameObject, "voice", 1f, null, VoiceMixer[0], this);
			}
			
			// Effect
			if (atoms == null) {
				atoms = new audioDatas (gameObject, "atoms", 1f, null, FxMixer, this);
			}
			
			// Test
			if (test == null) {
				test = new audioDatas (gameObject, "test", 1f, null, TestMixer, this);
			}
			
			// System
			audios.Clear ();
			// The pool size is fixed here. PlaySystem and StopSystem loop up to SystemCountMax
			// rather than audios.Count, so the two must stay equal after Awake. Channels are named
			// "audios0", "audios1" and so on.
			for (int i = 0; i < SystemCountMax; i++) {
				audios.Add (new audioDatas (gameObject, "audios" + i, 1f, null, SystemMixer, this));
			}
			
			// Effect
			audiox.Clear ();
			// Effect pool named "audiox0", "audiox1" and so on. PlaySound and StopSound loop up to
			// FxCountMax, so it must still match audiox.Count.
			for (int i = 0; i < FxCountMax; i++) {
				audiox.Add (new audioDatas (gameObject, "audiox" + i, 1f, null, FxMixer, this));
			}
		}

		// Use this for initialization
		void Start ()
		{
		}

		// Update is called once per frame
		void Update ()
		{
		}
		
		// FxMixer の Masterを確認
		public bool isMasterMute() {
			float vm;
			float vs;
			// Adds the two exposed parameters and reports muted below -50. For example,
			// MasterVolume -20 plus FxVolume -35 gives -55, which is muted.
			MstMixer.audioMixer.GetFloat ("MasterVolume", out vm);
			MstMixer.audioMixer.GetFloat ("FxVolume", out vs);
			float vss = vs + vm;
			
			Debug.Log ("isMasterMute= " + vss);
			return (vss < -50);
		}
		
		// BgmMixer の Masterを確認
		public bool isMovieMute() {
			float vm;
			float vs;
			MstMixer.audioMixer.GetFloat ("MasterVolume", out vm);
			// Same test as isMasterMute, with BgmVolume in place of FxVolume.
			MstMixer.audioMixer.GetFloat ("BgmVolume", out vs);
			float vss = vs + vm;
			
			Debug.Log ("isMasterMute= " + vss);
			return (vss < -50);
		}

		// 専用Test
		public void PlayTest (AudioClip fn, bool agrp)
		{
			// Moves the test channel between the two "test" groups before playing. The clip
			// overload of Play skips PlayLoader and never loops.
			if (agrp) {
				test.Source.outputAudioMixerGroup = TestChildMixer;
			} else {
				test.Source.outputAudioMixerGroup = TestMixer;
			}

			test.Play (fn, 0f, false, false, BinaryLoad.LoadType.Auto);
		}
		
		// 専用Test停止
		public void StopTest ()
		{
			test.Stop ();
		}

		// 全停止
		public void StopAllwoBgm ()
		{
			// Stops the voice and system channels only. BGM, atoms and the effect pool go on
			// playing.
			voice.Stop ();

			foreach (audioDatas s in audios) {
				s.Stop ();
			}
		}
		
		// 全停止
		public void StopAll ()
		{
			bgm.Stop ();
			voice.Stop ();
			atoms.Stop ();
			
			foreach (audioDatas s in audios) {
				s.Stop ();
			}

			foreach (audioDatas s in audiox) {
				s.Stop ();
			}
		}
		
		// Soundを停止
		public void StopSoundAll ()
		{
			// Same as StopAll except that BGM is left running.
			voice.Stop ();
			atoms.Stop ();
			
			foreach (audioDatas s in audios) {
				s.Stop ();
			}

			foreach (audioDatas s in audiox) {
				s.Stop ();
			}
		}

		// ====================================================================

		// Bgm停止
		public void StopBgmFadeCut (float t)
		{
			// Starts a fade only if BGM is playing and no tween is already running on its source,
			// so repeated calls don't stack fades.
			if (bgm.Source.isPlaying && !DOTween.IsTweening (bgm.Source)) {
				SetFadeOutPlayBgm (t);
			}
		}
		
		// Bgm再生
		public void NewPlayBgm (string fn)
		{
			Debug.Log ("NewPlayBgm= " + bgm.file + "/" + fn);
			// A name equal to the current one is ignored so the track doesn't restart. Stop clears
			// bgm.file, so after any stop the same name plays again.
			if (bgm.file != fn) {
				bgm.Play (fn, 0, true, false, bgmmodes);

				// ゲームデータでのセーブがある場合
				if (GameDatas.Instance != null) {
					GameDatas.Instance.systemData.avgDataControl.SetBgmLog (fn);
				}
			}
		}
		
		// Bgm再生
		public void StopPlayBgm (string fn)
		{
			if (bgm.file != fn) {
				Debug.Log ("StopPlayBgm(" + bgm.file + ")= " + fn);
				// The queued name is played by StopPlayDelayBgm, either when the 0.5 s fade ends
				// or at once in the else branch.
				m_playDeley = fn;
				
				if (bgm.Source.isPlaying && !DOTween.IsTweening (bgm.Source)) {
					bgm.Source.DOFade (0f, 0.5f).SetEase (Ease.OutCirc).OnComplete (StopPlayDelayBgm);
				} else {
					// Reached when BGM is silent or already tweening. Any running tween is killed
					// without completing, so its OnComplete doesn't fire, and the switch happens
					// immediately.
					AudioSource a = bgm.Source;
					a.DOKill(false);
					
					StopPlayDelayBgm();
				}
			}
		}

		private void StopPlayDelayBgm ()
		{
			Debug.Log ("StopPlayDelayBgm= " + bgm.file);
			bgm.Stop ();

			// An empty queue (for example after StopBgm) only stops the track.
			if (!string.IsNullOrEmpty (m_playDeley)) {
				bgm.Play (m_playDeley, 0, true, false, bgmmodes);

				// ゲームデータでのセーブがある場合
				if (GameDatas.Instance != null) {
					GameDatas.Instance.systemData.avgDataControl.SetBgmLog (m_playDeley);
				}
			}

			// The queue is cleared so a later call can't replay this name.
			m_playDeley = string.Empty;
		}

		// bgm再生(Skip用)
		public void StopPlayBgmSkip (string fn)
		{
			// Same switch as StopPlayBgm but without the fade.
			if (bgm.file != fn) {
				m_playDeley = fn;
				StopPlayDelayBgm ();
			}
		}
		
		// Bgmフェードアウト
		public void SetFadeOutPlayBgm (float n)
		{
			// After fading to 0, bgm.Stop clears file and resets volume to 1 for the next track.
			bgm.Source.DOFade (0f, n).SetEase (Ease.OutCirc).OnComplete (bgm.Stop);
		}
		
		// Bgm再生
		public void PlayBgm (string fn)
		{
			bgm.Play (fn, 0, true, false, bgmmodes);
			
			// ゲームデータでのセーブがある場合
			if (GameDatas.Instance != null) {
				GameDatas.Instance.systemData.avgDataControl.SetBgmLog (fn);
			}
		}
		
		// Bgm再生
		public void PlayBgm (string fn, float tm)
		{
			// tm is a fraction of the clip length. For example, 0.5 on a 120 s clip starts
			// playback at 60 s.
			bgm.Play (fn, 0, true, false, bgmmodes, tm);
			
			// ゲームデータでのセーブがある場合
			if (GameDatas.Instance != null) {
				GameDatas.Instance.systemData.avgDataControl.SetBgmLog (fn);
			}
		}
		
		// Bgm再生
		public void PlayPauseBgm (float tm)
		{
			// Seeks the existing clip to fraction tm and plays it. Nothing is loaded or logged.
			bgm.PlayPause (tm);
		}
		
		// Bgm再生
		public void PlayBgm (AudioClip fn)
		{
			bgm.Play (fn, 0, true, false, bgmmodes);
			
			// ゲームデータでのセーブがある場合
			if (GameDatas.Instance != null) {
				GameDatas.Instance.systemData.avgDataControl.SetBgmLog (fn.name);
			}
		}
		
		// Bgm停止
		public void StopBgm ()
		{
			// Clearing the queue here, together with the tween kill inside bgm.Stop, keeps a fade
			// started by StopPlayBgm from starting its queued track.
			m_playDeley = string.Empty;
			bgm.Stop ();
		}
		
		// Bgmpause
		public void PauseBgm ()
		{
			bgm.Pause ();
		}

		// ====================================================================
		
		// Voice再生
		public void PlayVoice (string fn, bool lp, bool ck, BinaryLoad.LoadType md)
		{
			if (string.IsNullOrEmpty(fn)) {
				return;
			}
			
			// When ck is true, a request for the voice already loaded does nothing.
			if (voice.file == fn && ck) {
				return;
			}

			// 音声のミキサー設定処理
			string gName = System.IO.Path.GetDirectoryName (fn);
			if ((gName).Length == 5) {
				voice.Source.outputAudioMixerGroup = VoiceMixer [0];
			} else {
				int vi = int.Parse (gName.Substring (5));
				voice.Source.outputAudioMixerGroup = VoiceMixer [vi];
			}
			
			// lp is passed both as the loop flag and as next.
			voice.Play (fn, 0, lp, lp, md);
		}
		
		public void PlayVoice (string fn, bool lp = false, bool ck = false)
		{
			PlayVoice (fn, lp, ck, modes);
		}
		
		// Voice停止
		public void StopVoice ()
		{
			if (voice != null) {
				voice.Stop ();
				voice.DestroyClip ();
			}
		}
		
		public void StopVoiceCheck (bool b)
		{
			// next is true only for a voice started with lp. StopVoiceCheck stops the voice only
			// when b is true and the current voice isn't one of those.
			if (voice.next) {
				Debug.Log("StopVoiceCheck = " + voice.next);
			}

			if (!voice.next && b) {
				voice.Stop ();
				voice.DestroyClip ();
			}
		}
		
		// Voice退避
		public void StorVoice ()
		{
			// Snapshots the voice channel's file, flags, volume and mode. RestorVoice replays it
			// from the start, and only when the snapshot was looping.
			voice.PlayStor();
		}
		
		// Voice復帰
		public void RestorVoice ()
		{
			voice.PlayRestor ();
		}
		
		public float GetVoiceTime ()
		{
			return voice.Source.time;
		}
		
		public bool IsVoicePlay ()
		{
			// A looping voice counts as not playing.
			return voice.Source.isPlaying && !voice.Source.loop;
		}
		
		// ====================================================================
		
		// アトムス再生
		public void PlayAtoms (string fn)
		{
			// Atoms loop and set next. The same name requested again is ignored.
			if (atoms.file != fn) {
				atoms.Play (fn, 0, true, true, modes);
			}
		}
		
		// アトムス停止
		public void StopAtoms ()
		{
			atoms.Stop ();
		}

		// ====================================================================
		
		// サウンド再生(Delay付きのキーで上書き防止)
		public void PlaySound (string n, string fn, float dl = 0f)
		{
			PlaySound (n, fn, dl, modes);
		}
		
		// サウンド再生(Delay付きのキーで上書き防止)
		public void PlaySound (string n, string fn, float dl, BinaryLoad.LoadType md)
		{
			// Takes the first idle effect channel. If every channel is busy, channel 0 is cut off
			// and reused, so with FxCountMax 5 and all five playing, the new sound replaces
			// channel 0.
			audioDatas ad = null;
			
			for (int i = 0; i < FxCountMax; i ++) {
				if (!audiox [i].Source.isPlaying) {
					ad = audiox [i];
					break;
				}
			}
			
			if (ad == null) {
				ad = audiox [0];
			}
			
			ad.Play (fn, dl, false, false, md);
		}
		
		// サウンド停止
		public void StopSound ()
		{
			Debug.Log("StopSound=" + FxCountMax + " / " + audiox.Count);
			
			for (int i = 0; i < FxCountMax; i ++) {
				audiox [i].Stop ();
			}
		}
		
		// サウンド停止
		public void StopSound (string n)
		{
			// Compares against the channel names set in Awake, such as "audiox2".
			for (int i = 0; i < FxCountMax; i ++) {
				if (audiox [i].name == n) {
					audiox [i].Stop ();
				}
			}
		}
		
		// システム
		// サウンド再生
		public void PlaySystem (string n, string fn, float dl, BinaryLoad.LoadType md)
		{
			// Same choice as PlaySound, over the system pool.
			audioDatas ad = null;
			
			for (int i = 0; i < SystemCountMax; i ++) {
				if (!audios [i].Source.isPlaying) {
					ad = audios [i];
					break;
				}
			}
			
			if (ad == null) {
				ad = audios [0];
			}
			
			ad.Play (fn, dl, false, false, md);
		}
		
		// サウンド再生
		public void PlaySystem (string n, AudioClip cp, float dl, BinaryLoad.LoadType md)
		{
			audioDatas ad = null;
			
			for (int i = 0; i < SystemCountMax; i ++) {
				if (!audios [i].Source.isPlaying) {
					ad = audios [i];
					break;
				}
			}
			
			if (ad == null) {
				ad = audios [0];
			}
			
			ad.Play (cp, dl, false, false, md);
		}
		
		// サウンド再生
		public void PlaySystem (string n, string fn, float dl)
		{
			PlaySystem (n, fn, dl, modes);
		}
		
		// サウンド再生
		public void PlaySystem (string n, AudioClip cp, float dl = 0f)
		{
			PlaySystem (n, cp, dl, modes);
		}
		
		// サウンド再生
		public void PlaySystem (string fn)
		{
			PlaySystem ("sys", fn, 0.0f, modes);
		}
		
		// サウンド再生
		public void PlaySystem (AudioClip cp)
		{
			PlaySystem ("sys", cp, 0.0f, modes);
		}
		
		// サウンド停止
		public void StopSystem ()
		{
			for (int i = 0; i < SystemCountMax; i ++) {
				audios [i].Stop ();
			}
		}
		
		// サウンド停止
		public void StopSystem (string n)
		{
			for (int i = 0; i < SystemCountMax; i ++) {
				if (audios [i].name == n) {
					audios [i].Stop ();
				}
			}
		}
		
		// SE停止（フェードアウト付き）
		public void StopFadeSound(int n)
		{
			// n indexes the system pool directly. Clearing file first means a PlayCheck with the
			// same name plays again.
			if(audios[n].Source.isPlaying)
			{
				audios[n].file = string.Empty;
				StartCoroutine(_StopFade(n));
			}
		}
		/// <summary>
		/// Scales volume linearly from its starting value to 0 over fadeTime seconds. For example,
		/// with vol 0.8 and fadeTime 1, the volume at 0.25 s is 0.6. It then stops and puts the
		/// original volume back.
		/// </summary>
		IEnumerator _StopFade(int n)
		{
			float vol = audios[n].Source.volume;

			float time  = 0.0f;
			while(time <= fadeTime)
			{
				audios[n].Source.volume = vol * Mathf.Lerp(1.0f, 0.0f, time / fadeTime);
				time += Time.deltaTime;
				yield return 0;
			}
			
			audios[n].Source.Stop();
			
			audios[n].Source.volume = vol;
		}
		
		// ====================================================================
		// クラスデータ
		
		// Sound管制
		public class audioDatas
		{
			public string name = string.Empty;
			/// <summary>
			/// Name of the last started file, or empty once stopped. The skip checks compare
			/// against it.
			/// </summary>
			public string file = string.Empty;
			public AudioSource Source;
			public float masterVolume = 1f;
			public bool next = false;
			
			public bool loop = false;
			public BinaryLoad.LoadType mode = BinaryLoad.LoadType.Auto;
			
			/// <summary>
			/// Backup fields written by PlayStor and read by PlayRestor.
			/// </summary>
			private string m_fileBackup = string.Empty;
			private bool m_nextBackup = false;
			private bool m_nextLoop = false;
			private bool m_loopBackup = false;
			private float m_VolumeBackup = 1f;
			private BinaryLoad.LoadType m_modeBackup;
			private SoundManager5 parent;
			
			// 初期化
			public audioDatas (GameObject ob, string nm, float ms, AudioSource aus, AudioMixerGroup agrp, SoundManager5 pa)
			{
				parent = pa;
				name = nm;
				
				// Reuses the given AudioSource, or adds a new one to ob when aus is null.
				// playOnAwake is turned off so the source stays silent until Play is called.
				if (aus != null) {
					Source = aus;
				} else {
					Source = ob.AddComponent<AudioSource> ();
				}
				Source.outputAudioMixerGroup = agrp;
				Source.playOnAwake = false;
				
				next = false;
				setVolume (ms);
			}
			
			// ボリューム調整
			public float Volume {
				get {
					return Source.volume;
				}
				set {
					Source.volume = value;
				}
			}
			
			// クリア
			public void DestroyClip ()
			{
			}
			
			// ボリューム調整
			public void setVolume (float ms)
			{
				// ms is only stored in masterVolume. The source volume itself is set to 1.
				masterVolume = ms;
				Volume = 1f;
			}
			
			// 再生
			public void Play (string fn, float dl, bool lp, bool nx, BinaryLoad.LoadType md)
			{
				// The channel is always stopped first, so an empty name or "stop" leaves it silent
				// with file empty.
				Stop ();
				DestroyClip ();
				
				Debug.Log ("Play(" + name + "/"+Source.outputAudioMixerGroup+")= " + fn);
				
				if (string.IsNullOrEmpty (fn) || fn == "stop") {
					return;
				}
				
				file = fn;
				mode = md;
				loop = lp;
				// PlayLoader returns null when no file loads. dl is the delay in seconds passed to
				// PlayDelayed.
				Source.clip = PlayLoader (file, mode);
				Source.loop = loop;
				Volume = 1;
				Source.PlayDelayed (dl);
				next = nx;
			}
			
			// 再生
			public void Play (string fn, float dl, bool lp, bool nx, BinaryLoad.LoadType md, float tm)
			{
				Stop ();
				DestroyClip ();
				
				Debug.Log ("Play(" + name + "/"+Source.outputAudioMixerGroup+")= " + fn);
				
				if (string.IsNullOrEmpty (fn) || fn == "stop") {
					return;
				}
				
				file = fn;
				mode = md;
				loop = lp;
				Source.clip = PlayLoader (file, mode);
				Source.loop = loop;
				Volume = 1;
				// Needs a loaded clip. If PlayLoader returned null, reading its length throws.
				Source.time = Source.clip.length * tm;
				Source.PlayDelayed (dl);
				next = nx;
			}
			
			public void PlayPause (float tm)
			{
				// Works only on a clip already set by an earlier Play.
				Source.time = Source.clip.length * tm;
				Source.Play ();
			}
			
			// 再生
			public void Play (AudioClip fn, float dl, bool lp, bool nx, BinaryLoad.LoadType md)
			{
				Stop ();
				
				Debug.Log ("Play(" + name + "/"+nx+")= " + fn);
				
				// The clip overload skips DestroyClip and the "stop" check. file takes the clip's
				// name, so PlayCheck compares by that name.
				file = fn.name;
				mode = md;
				loop = lp;
				Source.clip = fn;
				Source.loop = loop;
				Volume = 1;
				Source.PlayDelayed (dl);
				next = nx;
			}
			
			// 再生
			public void Play ()
			{
				Debug.Log ("Play(" + name + ")");
				Source.Play ();
			}
			
			// 再生
			public void PlayCheck (string fn, float dl, bool lp, bool nx, BinaryLoad.LoadType md)
			{
				if (file != fn) {
					Play (fn, dl, lp, nx, md);
				}
			}
			
			// 再生
			public void PlayCheck (AudioClip fn, float dl, bool lp, bool nx, BinaryLoad.LoadType md)
			{
				if (file != fn.name) {
					Play (fn, dl, lp, nx, md);
				}
			}
			
			// 退避
			public void PlayStor ()
			{
				m_fileBackup = file;
				m_nextBackup = next;
				m_loopBackup = loop;
				m_VolumeBackup = Source.volume;
				m_modeBackup = mode;
			}
			
			// 再生
			public void PlayRestor ()
			{
				// Only a looping snapshot with a file is restored. It plays from the start at the
				// saved volume.
				if (!string.IsNullOrEmpty (m_fileBackup) && m_loopBackup) {
					Stop ();
					file = m_fileBackup;
					Source.clip = PlayLoader (m_fileBackup, m_modeBackup);
					Source.loop = m_loopBackup;
					Source.volume = m_VolumeBackup;
					Source.Play ();
					next = m_nextBackup;
				}
			}
			
			// 再生位置の割合
			public float PlayPar ()
			{
				// Fraction of the clip played. For example, 30 s into a 120 s clip gives 0.25.
				return Source.time / Source.clip.length;
			}
			
			// 停止
			public void Stop ()
			{
				// Tween中止
				Source.DOKill (false);
				
				// Tweens on the source are killed just above, without completing, so a pending
				// fade's OnComplete doesn't fire. Removing the clip makes a later Play load it
				// again.
				if (Source.isPlaying || Source.clip != null) {
					Source.Stop ();
					Source.clip = null;
				}

				file = string.Empty;
				Volume = 1;
				next = false;
			}
			
			// 一時停止
			public void Pause ()
			{
				if (Source.isPlaying) {
					Source.Pause ();
				}
			}
			
			// リセット
			public void Reset ()
			{
				// Unlike Stop, this also clears name and leaves the source untouched.
				name = string.Empty;
				file = string.Empty;
				Volume = 1;
				next = false;
			}

			// loaderを使用する場合
			private AudioClip PlayLoader (string fn, BinaryLoad.LoadType md)
			{
				// Tests the channel name, not the file name.
				if(name == "stop") {
					return null;
				}
				
				AudioClip cp = null;
				string sound = string.Empty;

				// The bgm channel loads only ".wav". Other channels try ".ogg" and then ".wav", so
				// "a" tries "a.ogg" and then "a.wav".
				if (name == "bgm") {
					sound = fn + ".wav";
					cp = BinaryLoad.AudioLoad (sound);
				} else {
					sound = fn + ".ogg";
					cp = BinaryLoad.AudioLoad (sound);

					if(cp == null) {
						sound = fn + ".wav";
						cp = BinaryLoad.AudioLoad (sound);
					}
				}

				if (cp == null) {
					Debug.Log ("PlayLoader.ロード失敗(" + cp + ")= " + sound);
				} else {
					Debug.Log ("PlayLoader.ロード成功(" + cp + ")= " + sound);
				}
					
				return cp;
			}
		}
	}
}
