/*
 * Tests how SoundManager hands out AudioController objects. Play starts a clip on a controller
 * named after its type and clip, and Init prepares one without playing it. Replace swaps a
 * controller's clip, and Mute reaches controllers both before and after it is set.
 */
using UnityEngine;
using Xunit;
using Zalmera.Example;

namespace Zalmera.Tests
{
    public class SoundTests
    {
        /// <summary>
        /// Shortcut to the shared SoundManager singleton.
        /// </summary>
        static SoundManager Sound { get { return SoundManager.Instance; } }

        [Fact]
        public void APlayedSoundsControllerIsHandedOutAgainOnceItHasStopped()
        {
            using (Game g = new Game())
            {
                AudioController first = Sound.Play(SoundManager.SoundType.Effect, "Get Heart");
                Assert.Equal(new[] { "Get Heart" }, g.Sounds());
                Assert.True(first.IsPlaying);
                Assert.Equal("eff_Get Heart", first.name);

                AudioController second = Sound.Play(SoundManager.SoundType.Effect, "Menu Button Press");
                Assert.NotSame(first, second);
                // After 1.1 seconds the first clip has ended, so the next Play hands back that
                // same controller, renamed for its new clip.
                Player.Wait(1.1f);
                Assert.False(first.IsPlaying);
                Assert.Same(first, Sound.Play(SoundManager.SoundType.Effect, "Win Gift Effect"));
                Assert.Equal("eff_Win Gift Effect", first.name);
            }
        }

        [Fact]
        public void InitsControllersAreNeverReusedAndLoopsKeepPlaying()
        {
            using (Game g = new Game())
            {
                // Init records no sound and leaves the controller stopped, yet Play still hands
                // out a different controller rather than this idle one.
                AudioController loop = Sound.Init(SoundManager.SoundType.Effect, "Outdoor Rain Loop", 1, true);
                Assert.Empty(g.Sounds());
                Assert.False(loop.IsPlaying);
                Player.Wait(1);
                Assert.NotSame(loop, Sound.Play(SoundManager.SoundType.Effect, "Get Heart"));

                loop.Play();
                // Played as a loop, it is still playing after three seconds; only Stop ends it.
                Player.Wait(3);
                Assert.True(loop.IsPlaying);
                loop.Stop();
                Assert.False(loop.IsPlaying);

                Sound.Replace(loop, SoundManager.SoundType.Effect, "Get Heart");
                Assert.Equal("Get Heart", loop.SoundClip.name);
                // An unknown name leaves the clip set by the last successful Replace.
                Sound.Replace(loop, SoundManager.SoundType.Effect, "No Such Sound");
                Assert.Equal("Get Heart", loop.SoundClip.name);
            }
        }

        [Fact]
        public void MuteSilencesEveryControllerAndNamesAreChecked()
        {
            using (Game g = new Game())
            {
                AudioController music = Sound.Play(SoundManager.SoundType.Music, "Song 1", 1, false, true);
                Sound.Mute = true;
                Assert.True(music.GetComponent<AudioSource>().mute);
                AudioController later = Sound.Play(SoundManager.SoundType.Effect, "Get Heart");
                Assert.True(later.GetComponent<AudioSource>().mute);
                Sound.Mute = false;
                Assert.False(music.GetComponent<AudioSource>().mute);
                Assert.False(later.GetComponent<AudioSource>().mute);

                g.Sounds();
                // An empty or blank name returns null and logs one No sound name! line each. An
                // unknown name still returns a controller, with an empty clip name and not
                // playing, and adds no log line.
                Assert.Null(Sound.Play(SoundManager.SoundType.Effect, ""));
                Assert.Null(Sound.Init(SoundManager.SoundType.Effect, " "));
                AudioController unknown = Sound.Play(SoundManager.SoundType.Effect, "No Such Sound");
                Assert.Equal("", unknown.SoundClip.name);
                Assert.False(unknown.IsPlaying);
                Assert.Equal(new[] { "No sound name!", "No sound name!" }, g.log.ToArray());

                // With these arguments the controller comes back at volume 0 and not playing.
                AudioController quiet = Sound.Play(SoundManager.SoundType.Effect, "Get Heart", 0.5f, true);
                Assert.Equal(0f, quiet.GetComponent<AudioSource>().volume);
                Assert.False(quiet.IsPlaying);
            }
        }
    }
}
