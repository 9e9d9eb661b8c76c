using UnityEngine;

// The scenes: Unity's scene files are not written, so each builder creates the root objects its scene holds.
public static class Scenes
{
    public static void Start(string saveFolder)
    {
        Engine.Reset();
        Engine.PersistentDataPath = saveFolder;
        Engine.RegisterScene(0, "Loading", () => { });
        Application.LoadLevel(0);
        Engine.RunFrames(1);
    }
}
