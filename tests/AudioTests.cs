using System;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class AudioTests
{
    [Fact]
    public void JumpMusicPlaysAPatternOfNeighbouringNotes()
    {
        Host.Fresh();
        UnityEngine.Random.InitState(3);
        // The last: three notes, where none lies two away from the middle one.
        foreach ((int waittype, string[] scale) in new[] { (0, new[] { "C", "D", "E", "F", "G" }), (1, new[] { "C", "D", "E", "F", "G" }), (0, new[] { "C", "D", "E" }) })
        {
            GameObject g = new GameObject("Music");
            AudioSource speaker = g.AddComponent<AudioSource>();
            MusicPlayerScript music = g.AddComponent<MusicPlayerScript>();
            music.notes = scale;
            music.phrasings = new[] { "soft", "hard" };
            music.instrument = "piano";
            music.waittype = waittype;
            PlayerLoop.Step();
            music.PlayThisMany(3);
            Assert.True(Task.Run(() => PlayerLoop.Step(100)).Wait(5000));

            Assert.Contains(speaker.played.Count, waittype == 0 ? new[] { 3, 4, 5 } : new[] { 4, 5, 6 });
            string[][] paths = speaker.played.Select(c => c.name.Split('/')).ToArray();
            Assert.All(paths, p => Assert.Equal(new[] { "sounds", "piano" }, p.Take(2)));
            Assert.All(paths, p => Assert.Contains(p[3], music.phrasings));
            int[] notes = paths.Select(p => Array.IndexOf(music.notes, p[2])).ToArray();
            Assert.Equal(1, notes[0]);
            for (int i = 1; i < notes.Length; i++) Assert.InRange(Math.Abs(notes[i] - notes[i - 1]), 1, 2);
        }
    }

    [Fact]
    public void MusicFadesOutAndBackInOnlyWhenAsked()
    {
        Host.Fresh();
        AudioSource[] music = new AudioSource[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject g = new GameObject("Music");
            music[i] = g.AddComponent<AudioSource>();
            g.AddComponent<AudioController>().FadeOut(i == 0);
        }
        PlayerLoop.Step(101);
        Assert.Equal(0, music[0].volume);
        Assert.Equal(0, music[1].volume);
        PlayerLoop.Step(2100);
        Assert.Equal(1, music[0].volume);
        Assert.Equal(0, music[1].volume);
    }
}
