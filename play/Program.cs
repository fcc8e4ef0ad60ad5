// Stands in for the Unity editor: builds the scene "Main" as its scene file would (there is no art:
// sprites are bare named objects), plays it from typed lines and prints what stands where.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the scene Main in code and drives it from console lines. Main registers BuildMain under
/// that name and loads it. Each line then either holds both input axes for a number of frames or
/// presses restart, and the answer is the time, the score text and the position of every active
/// object. Hold writes the shared Input.axes table and then runs whole frames, so the values stay
/// until the next Hold. BuildMain only wires objects and fields; their scripts get Awake and Start
/// in the first frame that Hold runs.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Load();
        string line;
        // ReadLine gives null at the end of input, which ends play.
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Three numbers are needed. For example, "1 0 25" holds right for 25 frames, which is
            // half a second at 0.02 per frame. Anything else falls through to the restart check.
            if (words.Length == 3 && float.TryParse(words[0], out float h) && float.TryParse(words[1], out float v)
                && int.TryParse(words[2], out int frames))
            {
                Hold(h, v, frames);
            }
            else if (line.Trim() == "restart")
            {
                PressRestart();
            }
            else
            {
                Console.WriteLine("Type 'H V N' to hold the axes at H and V for N frames, or 'restart'.");
                // No frame ran, so nothing is printed.
                continue;
            }
            Console.WriteLine($"time {Time.time:0.00}  score {Object.FindObjectOfType<Text>().text}");
            foreach (GameObject gameObject in Engine.objects.Where(g => g.activeSelf))
            {
                Console.WriteLine($"  {gameObject.name} {gameObject.transform.position}");
            }
        }
    }

    public static void Load()
    {
        // The builder must be registered first, because LoadScene clears Engine.objects and then
        // calls the builder by name. This also lets Load start a fresh scene.
        SceneManager.builders["Main"] = BuildMain;
        SceneManager.LoadScene("Main");
    }

    public static void Hold(float horizontal, float vertical, int frames)
    {
        Input.axes["Horizontal"] = horizontal;
        Input.axes["Vertical"] = vertical;
        for (int i = 0; i < frames; i++)
        {
            Engine.RunFrame();
        }
    }

    // The restart button's onClick; a hidden button takes no clicks.
    public static void PressRestart()
    {
        GameMaster gameMaster = Object.FindObjectOfType<GameMaster>();
        if (gameMaster.restartButton.activeSelf) gameMaster.restartGame();
    }

    static void BuildMain()
    {
        GameObject camera = Place("Main Camera", 1, 0, -10);
        camera.AddComponent<Camera>();
        FollowPlayer followPlayer = camera.AddComponent<FollowPlayer>();
        followPlayer.minX = -6;
        followPlayer.maxX = 6;
        camera.AddComponent<Parallaxing>().backgrounds =
            new[] { Place("Background 1", 0, 0, -1).transform, Place("Background 2", 0, 0, -2).transform };

        GameObject master = Place("GameMaster", 0, 0);
        GameMaster gameMaster = master.AddComponent<GameMaster>();
        gameMaster.homeLocation = new Vector3(-8, 0, -10);
        gameMaster.foundItems = new List<GameObject>();
        gameMaster.endImage = Place("End Image", 0, 0);
        gameMaster.restartButton = Place("Restart Button", 0, 0);
        // Both start hidden, so PressRestart does nothing until they are shown.
        gameMaster.endImage.SetActive(false);
        gameMaster.restartButton.SetActive(false);

        GameObject player = Touchable("Player", 0, 0, "Player");
        PlayerHandler playerHandler = player.AddComponent<PlayerHandler>();
        playerHandler._GameMaster = master;
        playerHandler._playerSpeed = 5;
        (playerHandler.minX, playerHandler.maxX, playerHandler.minY, playerHandler.maxY) = (-9, 9, -4, 4);
        followPlayer.player = gameMaster.player = player;

        // homeItems keeps the inactive twins, Shell's first, at (-8, 2) and (-7, 2).
        gameMaster.homeItems = new List<GameObject> { Item("Shell", 3, 0, -8), Item("Star", 3, 2, -7) };
        Touchable("Boat", 8, -3, "Boat");
        // Home keeps the default tag, and its EnterHome script gets the GameMaster object, as the
        // player's handler does.
        Touchable("Home", -8, 0, "Untagged").AddComponent<EnterHome>()._GameMaster = master;

        GameObject score = Place("Score", 0, 0);
        CounterHandler counterHandler = score.AddComponent<CounterHandler>();
        counterHandler.gameMaster = gameMaster;
        counterHandler.counterText = score.AddComponent<Text>();
        counterHandler.incrementRange = 1000;
        counterHandler.delayRange = 3;
    }

    static GameObject Place(string name, float x, float y, float z = 0)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    /// <summary>
    /// With the default size 1, two touchables overlap once their centres are less than 1 apart on
    /// both x and y.
    /// </summary>
    static GameObject Touchable(string name, float x, float y, string tag)
    {
        GameObject gameObject = Place(name, x, y);
        gameObject.tag = tag;
        gameObject.AddComponent<Collider2D>();
        return gameObject;
    }

    // A Pickable item and its inactive twin at home, with the same name and sprite; returns the twin.
    static GameObject Item(string name, float x, float y, float homeX)
    {
        // One sprite, named in lower case (for example "shell"), is shared by the item and its
        // twin.
        Sprite sprite = new Sprite { name = name.ToLower() };
        Touchable(name, x, y, "Pickable").AddComponent<SpriteRenderer>().sprite = sprite;
        // The twin gets no collider, so it never touches anything.
        GameObject twin = Place(name, homeX, 2);
        twin.AddComponent<SpriteRenderer>().sprite = sprite;
        twin.SetActive(false);
        return twin;
    }
}
