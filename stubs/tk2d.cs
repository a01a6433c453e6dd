// Stand-in for the 2D Toolkit sprite library: plain holders written from the game's calls; nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    // How many times Play was called, so a run can see the animation was started.
    public int playCount;

    public void Play()
    {
        playCount++;
    }
}

public class tk2dAnimatedSprite : MonoBehaviour
{
}

public static class tk2dSystem
{
    public static string CurrentPlatform { get; set; }
}
