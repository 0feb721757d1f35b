/*
 * Plays a scripted survivor round from start to finish. It registers the scenes, presses the menu
 * buttons in Main, then in Game walks the local user to generators and the door lever and holds
 * the action on each. It walks through the exit, reads the results and returns to the menu. Run is
 * the only place frames advance; WalkTo and Act set the host's Input between those frames.
 * Scenes.Register must come before the first LoadScene, and the Scenes fields read here belong to
 * whichever scene was built last.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the host's part (scenes, frames, input) and plays one round as a survivor.
/// </summary>
public static class Program
{
    /// <summary>One frame at 30 frames a second.</summary>
    public const float Frame = 1f / 30f;

    public static void Main()
    {
        UnityEngine.Random.InitState(7);
        Scenes.Register();
        SceneManager.LoadScene("Main");
        // Two frames let the freshly built Main scene run its components before its buttons are
        // pressed.
        Run(2);
        Scenes.Menu.SurvivalButton.onClick.Invoke();
        Console.WriteLine("Menu: Survival. Person window: " + Scenes.Title.text + ", " + Scenes.Description.text);
        Scenes.Next.onClick.Invoke();
        Console.WriteLine("Next: " + Scenes.Title.text + ", bank " + Scenes.BankSS.text + " SS");
        Scenes.Play.onClick.Invoke();
        Run(1);
        Console.WriteLine("Play: " + Scenes.UserInfo.Person.Name + ", client window open: " + Window.GetWindow<ClientWindow>().gameObject.activeSelf);

        SceneManager.LoadScene("Game");
        Run(2);
        User me = User.Mine;
        RoleController.UpdateGeneratorCount += () => Console.WriteLine("  a generator lights up; still needed: " + RoleController.NeedGeneratorCount);
        Console.WriteLine("Game: generators needed " + RoleController.NeedGeneratorCount);
        foreach (Generator generator in UnityEngine.Object.FindObjectsOfType<Generator>())
        {
            // The loop stops as soon as no generator is needed, so some generators may never be
            // visited.
            if (RoleController.NeedGeneratorCount == 0)
                break;
            WalkTo(me, generator.transform.position);
            Console.WriteLine("Repairing " + generator.name);
            Act(me, () => generator.Progress);
        }
        WalkTo(me, UnityEngine.Object.FindObjectOfType<DoorLever>().transform.position);
        Console.WriteLine("Pulling the door lever");
        Act(me, () => UnityEngine.Object.FindObjectOfType<DoorLever>().Progress);
        // FindObjectOfType only finds active objects, and the exit is built inactive until
        // Door.Open activates it, so true here means the lever opened the door.
        Console.WriteLine("Door open: " + (UnityEngine.Object.FindObjectOfType<ExitDoor>() != null) + "; prize so far " + CoinSystem.Prize.SS.ToString("0.0") + " SS");
        WalkTo(me, UnityEngine.Object.FindObjectOfType<ExitDoor>().transform.position);
        // Waits 2.5 seconds' worth of frames, rounded up: at 30 a second that is about 75 frames.
        Run(Mathf.CeilToInt(2.5f / Frame));
        // WinTitle and PrizeSS are set only by Scenes.BuildFinal, so these values come from the
        // results scene.
        Console.WriteLine("Results: " + Scenes.WinTitle.text + " Prize counted up to " + Scenes.PrizeSS.text + " SS; bank " + CoinSystem.Bank.SS + " SS / " + CoinSystem.Bank.SE + " SE");
        Scenes.MenuButton.onClick.Invoke();
        Run(2);
        Console.WriteLine("Back in " + SceneManager.GetActiveScene().name);
    }

    /// <summary>Runs frames, and plays a skill check as a player would: clicks just inside the zone.</summary>
    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            SkillCheckWindow skillCheck = Window.GetWindow<SkillCheckWindow>();
            float indicator = Scenes.SkillIndicator == null ? 0f : Scenes.SkillIndicator.transform.localRotation.eulerAngles.z;
            // Clicks only while the check window is up and the indicator has turned, and only when
            // the area's angle is ahead of the indicator by at least 10 degrees; for example, area
            // 90 and indicator 75 give 15, so it clicks.
            bool click = skillCheck != null && skillCheck.gameObject.activeSelf && indicator > 0f && Scenes.SkillArea.rotation.eulerAngles.z - indicator >= 10f;
            if (click)
                Console.WriteLine("  skill check: click inside the zone");
            // The button is set on every frame, so a frame without a click releases it.
            Input.SetMouseButton(0, click);
            Engine.RunFrame(Frame);
        }
    }

    /// <summary>Walks the player next to a place with the movement axes.</summary>
    public static void WalkTo(User user, Vector3 place)
    {
        // Each frame steers along the direction to the place until the user is within 1.2 units of
        // it, or until the user object is gone.
        for (Vector3 way = place - user.transform.position; user != null && way.magnitude > 1.2f; way = place - user.transform.position)
        {
            Input.SetAxis("Horizontal", way.normalized.x);
            Input.SetAxis("Vertical", way.normalized.z);
            Run(1);
        }
        Input.SetAxis("Horizontal", 0f);
        Input.SetAxis("Vertical", 0f);
    }

    /// <summary>Presses the action and holds on until the activation ends, printing its progress.</summary>
    private static void Act(User user, Func<float> progress)
    {
        Input.SetButton("Fire1", true);
        Run(1);
        Input.SetButton("Fire1", false);
        // Fire1 is held for a single frame to start the activation. The loop then runs frames
        // until the Activator's target is cleared, printing the progress every 300 frames, which
        // is 10 seconds at 30 a second.
        for (int step = 0; user.Activator.IsActivating; step++)
        {
            if (step % 300 == 0)
                Console.WriteLine("  progress " + progress().ToString("0.0"));
            Run(1);
        }
    }
}
