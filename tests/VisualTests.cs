/*
 * Drives each visual and audio component through frames of a simulated engine loop and checks what
 * it leaves on materials, animators, audio sources and UI elements. Every test builds its own
 * objects in the scene base class, changes a setting and then advances with EngineLoop.Frame or
 * RunFor before asserting, because the components act during their update rather than when a field
 * is set. Several tests reuse one object across steps, so the order of steps inside a test
 * matters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class VisualTests : SceneTest
{
    [Fact]
    public void ColourBlindFilterBlitsEachModesRowThroughTheChannelMixer()
    {
        ColorBlindFilter filter = Add<ColorBlindFilter>(Camera.main);
        PlayerPrefs.SetInt("DaltonismIndex", 2);
        // The preference is written before the first frame, so the filter sees it when it first
        // runs.
        EngineLoop.Frame();

        Material mixer = Graphics.lastBlitMaterial;
        Assert.Equal("Hidden/ChannelMixer", mixer.shader.name);
        Assert.Equal(0, Graphics.lastBlitPass);
        // Each mixer row sums to 1, for example 0.625 + 0.375, so a grey input stays at the same
        // brightness.
        Assert.Equal(new Color(0.625f, 0.375f, 0), mixer.GetColor("_R"));
        Assert.Equal(new Color(0.7f, 0.3f, 0), mixer.GetColor("_G"));
        Assert.Equal(new Color(0, 0.3f, 0.7f), mixer.GetColor("_B"));

        filter.mode = ColorBlindMode.Protanomaly;
        filter.showDifference = true;
        EngineLoop.Frame();
        // Turning on showDifference switches to blit pass 1, and the new mode gives a new red row
        // whose parts, 0.81667 + 0.18333, again sum to 1.
        Assert.Equal(1, Graphics.lastBlitPass);
        Assert.Equal(new Color(0.81667f, 0.18333f, 0), mixer.GetColor("_R"));

        filter.mode = ColorBlindMode.Normal;
        EngineLoop.Frame();
        // In Normal mode nothing is blitted at all, so the last blit material is cleared rather
        // than set to an identity mix.
        Assert.Null(Graphics.lastBlitMaterial);
    }

    [Fact]
    public void SoundObjectStaysAloneAcrossScenesAndPlaysSoundsRoundItsSources()
    {
        SoundObject sound = Sound();
        SoundObject copy = Sound();
        ButtonPlaySound button = OnButton<ButtonPlaySound>();
        EngineLoop.Frame();
        // Unity's overloaded == is used because a destroyed object is not a C# null, and
        // Assert.Null would not catch it.
        Assert.True(copy == null);
        Assert.Same(sound, SoundObject.instance);

        AudioClip[] clips = { Clip(1), Clip(1), Clip(1), Clip(1) };
        foreach (AudioClip clip in clips)
        {
            button.clip = clip;
            Click(button);
        }
        // Four clicks fill only three sources: the fourth clip replaces the first one, so the
        // slots read 3, 1, 2.
        Assert.Equal(new[] { clips[3], clips[1], clips[2] }, sound.soundArray.Select(s => s.oneShotClip));

        SceneManager.LoadScene("Next");
        // Loading a scene destroys the button but keeps the sound object, which is why it is
        // checked with == and not with Assert.Null.
        Assert.True(button == null);
        Assert.True(sound != null);
    }

    [Fact]
    public void MusicPlaysItsIntroThenLoopsAndTheSameTuneIsNotRestarted()
    {
        SoundObject sound = Sound();
        sound.musicArray = new[] { new Music { clipOne = Clip(1), clipTwo = Clip(2) } };
        Make<PlayMusic>().music = MusicName.Intro;
        EngineLoop.RunFor(0.3f);
        Assert.True(sound.musicSourceOne.isPlaying);
        Assert.False(sound.musicSourceOne.loop);
        Assert.True(sound.musicSourceTwo.loop);
        // While the intro plays, the looping second source is already set up but has not moved
        // from time 0.
        Assert.Equal(0, sound.musicSourceTwo.time);

        EngineLoop.RunFor(1);
        Assert.False(sound.musicSourceOne.isPlaying);
        float time = sound.musicSourceTwo.time;
        Assert.True(time > 0);

        // Asking again for the tune that is already playing must not restart it, so the loop time
        // has to keep growing past the saved value.
        sound.PlayMusic(MusicName.Intro);
        EngineLoop.RunFor(0.3f);
        Assert.True(sound.musicSourceTwo.time > time);
    }

    [Fact]
    public void ThemesPlayTheirIntroThenLoop()
    {
        SoundObjectTheme theme = Make<SoundObjectTheme>();
        theme.intro = Add<AudioSource>(theme);
        theme.intro.clip = Clip(1);
        theme.loop = Add<AudioSource>(theme);
        theme.loop.clip = Clip(2);
        SoundObjectThemeWithLoop looping = Make<SoundObjectThemeWithLoop>();
        looping.intro = Add<AudioSource>(looping);
        looping.intro.clip = Clip(1);
        looping.audio1 = Add<AudioSource>(looping);
        looping.audio1.clip = Clip(3);
        looping.audio2 = Add<AudioSource>(looping);
        looping.audio2.clip = Clip(3);
        looping.timeToLoop = 2;

        EngineLoop.RunFor(0.5f);
        // Half a second in, the plain theme's loop has not started and the looping theme's second
        // source is still idle.
        Assert.Equal(0, theme.loop.time);
        Assert.False(looping.audio2.isPlaying);

        EngineLoop.RunFor(1);
        Assert.False(theme.intro.isPlaying);
        Assert.True(theme.loop.time > 0);
        // By 1.5 seconds both intros have handed over, and the looping theme starts on audio2
        // rather than audio1.
        Assert.True(looping.audio2.isPlaying);
        Assert.False(looping.audio1.isPlaying);

        EngineLoop.RunFor(2);
        // After timeToLoop more seconds, playback moves on to audio1.
        Assert.True(looping.audio1.isPlaying);
    }

    [Fact]
    public void PointClickObjectsAndBoxesFollowTheirCalls()
    {
        PointClickObject item = Make<PointClickObject>("Key");
        Animator anim = Add<Animator>(item);
        // A collider at the origin lets a mouse position of zero hover the object in the next
        // frame.
        ColliderAt(item, 0, 0);
        // The second argument decides whether the animator is enabled, which the next asserts
        // show.
        item.SetObject(7, false);
        Assert.False(anim.enabled);
        item.SetObject(7, true);
        Assert.Equal(7, item.id);
        Assert.True(anim.enabled);

        Input.mousePosition = Vector3.zero;
        EngineLoop.Frame();
        Assert.True(anim.GetBool("Highlighted"));
        Input.mousePosition = new Vector3(5, 5, 0);
        EngineLoop.Frame();
        Assert.False(anim.GetBool("Highlighted"));

        item.LightUp();
        Assert.True(anim.GetBool("LightenUp"));
        item.GetWrong();
        Assert.True(anim.GetBool("GetWrong"));
        // GetWrong clears LightenUp as it sets its own flag.
        Assert.False(anim.GetBool("LightenUp"));
        item.GetRight();
        Assert.True(anim.GetBool("GetRight"));
        item.SendMessage("Destroy");
        Assert.True(item == null);

        PointClickUIBox box = Make<PointClickUIBox>("Box");
        box.nameInfo = Add<Text>(box);
        box.numberInfo = Make<Text>("Number", box.transform);
        Animator boxAnim = Make<Animator>("Box Animator", box.transform);
        box.SetName("Key");
        box.SetName(3, 10);
        // SetName with two numbers fills the number text as "count / total".
        Assert.Equal(("Key", "3 / 10"), (box.nameInfo.text, box.numberInfo.text));
        box.EraseName();
        Assert.Equal("", box.nameInfo.text);
        box.Resolve();
        // The box's animator sits on a child object and is still the one that receives Resolve.
        Assert.True(boxAnim.GetBool("Resolve"));

        PointClickUIShade shade = Make<PointClickUIShade>("Shade");
        Animator shadeAnim = Make<Animator>("Shade Animator", shade.transform);
        shade.Resolve();
        Assert.True(shadeAnim.GetBool("Resolve"));
    }

    [Fact]
    public void TextCyclesItsStringsAndTheScrollShowsItsTextPastItsIndex()
    {
        TextAnimate text = Add<TextAnimate>(Make<Text>("Text"));
        text.strings = new[] { "Loading", "Loading." };
        text.delayTime = 1;
        EngineLoop.Frame();
        Text shown = text.GetComponent<Text>();
        Assert.Equal("Loading", shown.text);
        EngineLoop.RunFor(1.05f);
        Assert.Equal("Loading.", shown.text);
        EngineLoop.RunFor(1.1f);
        // After 2.15 seconds with a one-second delay, the two strings have wrapped back to the
        // first.
        Assert.Equal("Loading", shown.text);

        Animator scroll = Make<Animator>("Scroll");
        Add<ScrollAnimate>(scroll).animationIndex = 2;
        scroll.AddStateBehaviour(ScriptableObject.CreateInstance<ScrollBehaviour>());
        scroll.Play("Open", 0, 0.2f);
        EngineLoop.Frame();
        Assert.False(scroll.GetBool("Show Text"));
        scroll.Play("Open", 0, 0.25f);
        EngineLoop.Frame();
        // With animationIndex 2, the Show Text flag turns on between normalized times 0.2 and 0.25
        // of the Open state.
        Assert.True(scroll.GetBool("Show Text"));
    }

    [Fact]
    public void SmallVisualsApplyTheirSettings()
    {
        AvatarImageTest avatar = Add<AvatarImageTest>(Make<Image>("Avatar"));
        avatar.avatarNumber = new[] { new Sprite(), new Sprite() };
        SpriteOutline outline = Add<SpriteOutline>(Make<SpriteRenderer>("Outlined"));
        outline.outline = true;
        outline.outlineWeight = 4;
        outline.color = new Color(1, 0, 0);
        SortingLayer sorting = Add<SortingLayer>(Make<MeshRenderer>("Mesh"));
        sorting.sortingLayer = "Piece_Drag";
        sorting.sortingOrder = 5;
        CursorManager cursor = Make<CursorManager>("Cursor");
        Make<CursorManager>("Second Cursor");
        EngineLoop.Frame();

        Image image = avatar.GetComponent<Image>();
        // After the first frame the image shows the second sprite, before any call to
        // SetAvatarPicture.
        Assert.Same(avatar.avatarNumber[1], image.sprite);
        avatar.SetAvatarPicture(0);
        Assert.Same(avatar.avatarNumber[0], image.sprite);

        MaterialPropertyBlock block = new MaterialPropertyBlock();
        SpriteRenderer sprite = outline.GetComponent<SpriteRenderer>();
        sprite.GetPropertyBlock(block);
        Assert.Equal((4f, new Color(1, 0, 0)), (block.GetFloat("_Outline"), block.GetColor("_OutlineColor")));
        outline.enabled = false;
        sprite.GetPropertyBlock(block);
        Assert.Equal(0, block.GetFloat("_Outline"));

        MeshRenderer mesh = sorting.GetComponent<MeshRenderer>();
        Assert.Equal(("Piece_Drag", 5), (mesh.sortingLayerName, mesh.sortingOrder));
        // When a second CursorManager is made, instance still points at the first one.
        Assert.Same(cursor, CursorManager.instance);

        SelectorPathLine line = Add<SelectorPathLine>(Make<Image>("Line"));
        Image fill = line.GetComponent<Image>();
        line.maximumValue = 1.5f;
        line.Fill();
        // fillAmount reads 1 although maximumValue is 1.5, because Unity clamps Image.fillAmount
        // to the range 0 to 1.
        Assert.Equal(1, fill.fillAmount);
        line.Erase();
        Assert.Equal(0, fill.fillAmount);
        line.maximumValue = 0.5f;
        Assert.False(line.Raise(0.3f));
        Assert.True(line.Raise(0.3f));
        // Two raises of 0.3 would make 0.6, but the fill stops at maximumValue 0.5. The first call
        // returns false and the call that reaches the cap returns true.
        Assert.Equal(0.5f, fill.fillAmount);
    }
}
