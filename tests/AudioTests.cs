/*
 * Exercises AudioManager with prefabs written into the data path's media folder: background music
 * fading in, switching and stopping, and one-shot or looping sound effects. Each prefab carries a
 * Probe whose constructor records the instance's AudioSource in a static list, in load order. This
 * lets the tests reach the sources the manager creates. Every test clears the list before loading
 * anything.
 */
using System.Collections.Generic;
using System.IO;
using cs;
using UnityEngine;
using Xunit;

public class AudioTests
{
    // Added to the test prefabs, so that the test finds each instance the AudioManager loads.
    public class Probe : Behaviour
    {
        /// <summary>
        /// Static, so it is shared by all tests and must be cleared at the start of each.
        /// </summary>
        public static List<AudioSource> sources = new List<AudioSource>();

        public Probe()
        {
            // Reads the AudioSource that the prefab lists before the Probe, so the source already
            // exists here.
            sources.Add(gameObject.GetComponent<AudioSource>());
        }
    }

    static void WritePrefab(TestWorld a_world, string a_strPath, float a_fLength)
    {
        string strFile = Path.Combine(a_world.dataPath, "media", a_strPath);
        Directory.CreateDirectory(Path.GetDirectoryName(strFile));
        // "AudioTests+Probe" is the runtime name of the nested Probe type.
        File.WriteAllText(strFile, "{\"" + a_strPath + "\": {\"components\": [{\"type\": \"UnityEngine.AudioSource\", \"clip\": {\"length\": "
            + a_fLength + "}}, {\"type\": \"AudioTests+Probe\"}]}}");
    }

    static bool Destroyed(AudioSource a_source)
    {
        // A destroyed instance is recognised by its source having lost its parent.
        return a_source.transform.parent == null;
    }

    [Fact]
    public void PlayBGM_FadesInAndSwitchingFadesTheOldOut()
    {
        using (TestWorld world = new TestWorld())
        {
            Probe.sources.Clear();
            WritePrefab(world, "Test/Bgm1.prefab", 60f);
            WritePrefab(world, "Test/Bgm2.prefab", 60f);
            AudioManager audio = Singleton<AudioManager>.Get();

            // The third argument is the target volume: after 30 ticks it is halfway at 0.25, and
            // after 61 ticks it holds 0.5.
            audio.PlayBGM("Test/Bgm1.prefab", true, 0.5f);
            AudioSource bgm1 = Probe.sources[0];
            Assert.True(bgm1.isPlaying);
            world.Tick(30);
            Assert.Equal(0.25f, bgm1.volume, 3);
            world.Tick(31);
            Assert.Equal(0.5f, bgm1.volume);

            // With no volume given, the new clip waits while the old one fades down. The new clip
            // is expected to start within 5 s, by which time the old source has stopped and been
            // destroyed.
            audio.PlayBGM("Test/Bgm2.prefab");
            AudioSource bgm2 = Probe.sources[1];
            world.Tick(30);
            Assert.Equal(0.25f, bgm1.volume, 3);
            Assert.False(bgm2.isPlaying);
            Assert.True(world.TickUntil(() => bgm2.isPlaying, 5f));
            Assert.False(bgm1.isPlaying);
            Assert.True(Destroyed(bgm1));
            world.Tick(30);
            // The second clip fades in the same way, so the default target is also 0.5.
            Assert.Equal(0.25f, bgm2.volume, 3);
        }
    }

    [Fact]
    public void SameBGMAgainChangesNothingAndDisablingStopsIt()
    {
        using (TestWorld world = new TestWorld())
        {
            Probe.sources.Clear();
            WritePrefab(world, "Test/Bgm1.prefab", 60f);
            AudioManager audio = Singleton<AudioManager>.Get();
            audio.PlayBGM("Test/Bgm1.prefab");
            world.Tick(30);
            // Asking for the clip that is already playing loads nothing new and keeps the fade
            // going, so 60 ticks in all bring it to 0.5.
            audio.PlayBGM("Test/Bgm1.prefab");
            Assert.Single(Probe.sources);
            world.Tick(30);
            Assert.Equal(0.5f, Probe.sources[0].volume, 3);

            // Disabling BGM stops and destroys the playing source within 5 s.
            audio.BGMEnabled = false;
            Assert.True(world.TickUntil(() => Destroyed(Probe.sources[0]), 5f));
            Assert.False(Probe.sources[0].isPlaying);
        }
    }

    [Fact]
    public void PlayAudio_PlaysOnceAndStopAudioStopsOne()
    {
        using (TestWorld world = new TestWorld())
        {
            Probe.sources.Clear();
            WritePrefab(world, "Test/Sfx.prefab", 1f);
            AudioManager audio = Singleton<AudioManager>.Get();
            // Each call returns its own non-zero id for the instance it plays.
            int nFirst = audio.PlayAudio("Test/Sfx.prefab");
            int nSecond = audio.PlayAudio("Test/Sfx.prefab");
            Assert.NotEqual(0, nFirst);
            Assert.NotEqual(nFirst, nSecond);
            AudioSource first = Probe.sources[0], second = Probe.sources[1];
            Assert.True(first.isPlaying && second.isPlaying);

            // StopAudio stops and destroys only that instance, at once.
            audio.StopAudio(nFirst);
            Assert.False(first.isPlaying);
            Assert.True(Destroyed(first));
            // The other 1-second clip's instance is still there after 15 ticks and destroyed after
            // 31.
            world.Tick(15);
            Assert.False(Destroyed(second));
            world.Tick(16);
            Assert.True(Destroyed(second));

            // An unknown path returns 0 and creates no instance, so the list stays at two.
            Assert.Equal(0, audio.PlayAudio("Test/None.prefab"));
            Assert.Equal(2, Probe.sources.Count);
        }
    }

    [Fact]
    public void PlayAudio_LoopKeepsPlayingUntilStopped()
    {
        using (TestWorld world = new TestWorld())
        {
            Probe.sources.Clear();
            WritePrefab(world, "Test/Loop.prefab", 1f);
            AudioManager audio = Singleton<AudioManager>.Get();
            // With loop set, the 1-second clip still plays after 61 ticks and its instance stays
            // alive until StopAudio.
            int nID = audio.PlayAudio("Test/Loop.prefab", true);
            world.Tick(61);
            AudioSource source = Probe.sources[0];
            Assert.True(source.isPlaying);
            Assert.False(Destroyed(source));

            audio.StopAudio(nID);
            Assert.False(source.isPlaying);
            Assert.True(Destroyed(source));
        }
    }
}
