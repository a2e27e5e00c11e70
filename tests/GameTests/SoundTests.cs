/*
 * Plays loops, one-shots and background music through SoundManager_JW after startGame, checking
 * the AudioSources on its object: sources[0] carries the music, oneShots the one-shots, and each
 * looped sound adds a source of its own.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// SoundManager_JW after the game's start has preloaded sound.txt.
/// </summary>
public class SoundTests : GameTest
{
	private static AudioSource[] sources
	{
		get { return SoundManager_JW.getInstance().GetComponents<AudioSource>(); }
	}

	[Fact]
	public void LoopsOneShotsAndMusicThatResumes()
	{
		startGame();
		SoundManager_JW sound = SoundManager_JW.getInstance();
		int before = sources.Length;
		sound.playLoopedSound("river");
		// Asking twice for the same loop adds only one source, looping at volume 0.5.
		sound.playLoopedSound("river");
		AudioSource river = sources.Last();
		Assert.Equal(before + 1, sources.Length);
		Assert.Equal(("river", true, true, 0.5f), (river.clip.name, river.loop, river.isPlaying, river.volume));
		frames(0.3f);
		// With true the loop stops but keeps its source until stopLoopedSound removes it.
		sound.playLoopedSound_willStop("river", true);
		frames(Frame);
		Assert.False(river.isPlaying);
		Assert.Equal(before + 1, sources.Length);
		Assert.InRange(sources.Last().time, 0.01f, 0.05f);
		sound.stopLoopedSound("river");
		frames(Frame);
		Assert.Equal(before, sources.Length);

		sound.playConcurrent("dialoge");
		Assert.Equal(("dialoge", 1f), (oneShots.lastOneShot.name, oneShots.lastOneShotVolume));

		AudioSource music = sources[0];
		sound.playBgMusic("lavariver");
		Assert.Equal(0.36f, music.volume, 4);
		// Stopping and restarting the same track resumes near the 0.5 s where it stopped.
		frames(0.5f);
		sound.stopBgMusic();
		Assert.False(music.isPlaying);
		sound.playBgMusic("lavariver");
		Assert.True(music.isPlaying);
		Assert.InRange(music.time, 0.45f, 0.55f);
		// Another track starts from its own beginning.
		sound.stopBgMusic();
		sound.playBgMusic("river");
		Assert.Equal(0, music.time);
	}

	[Fact]
	public void SwitchesVolumesAndNamesThatPlayNothing()
	{
		startGame();
		SoundManager_JW sound = SoundManager_JW.getInstance();
		AudioSource music = sources[0];
		int before = sources.Length;
		int shots = oneShots.oneShotCount;
		sound.playConcurrent("nothing by that name");
		sound.playConcurrent("0");
		sound.playLoopedSound("0");
		sound.playLoopedSound("nothing by that name");
		sound.playBgMusic("0");
		// Unknown names and "0" play nothing: no one-shot, no new source, no music.
		Assert.Equal((shots, before, false), (oneShots.oneShotCount, sources.Length, music.isPlaying));

		sound.playBgMusic("lavariver");
		sound.setMusicVolumn(1);
		Assert.Equal(0.6f, music.volume, 4);
		sound.setSoundVolumn(0.5f);
		sound.playLoopedSound("river");
		// Sound volume scales loops: 0.5 × 0.5 = 0.25.
		Assert.Equal(0.25f, sources.Last().volume, 4);

		// Turning sound off drops the loop's source and ignores one-shots.
		sound.setIsSoundOn(false);
		frames(Frame);
		Assert.Equal(before, sources.Length);
		sound.playConcurrent("dialoge");
		Assert.Equal(shots, oneShots.oneShotCount);
		sound.setIsSoundOn(true);
		sound.setIsMusicOn(false);
		Assert.False(music.isPlaying);
		sound.setIsMusicOn(true);

		sound.playBgMusic("lavariver");
		sound.disableSoundComp();
		AudioListener listener = Camera.main.GetComponent<AudioListener>();
		// disableSoundComp mutes and disables the music source and the main camera's
		// AudioListener; tryToRestoreSound undoes all three and the music plays again.
		Assert.Equal((true, false, false, false), (music.mute, music.enabled, music.isPlaying, listener.enabled));
		sound.tryToRestoreSound();
		Assert.Equal((false, true, true, true), (music.mute, music.enabled, music.isPlaying, listener.enabled));
	}
}
