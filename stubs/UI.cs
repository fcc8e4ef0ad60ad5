// A stand-in for the Unity engine, which does not run here: only what the game's scripts and play/ call.

namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}
