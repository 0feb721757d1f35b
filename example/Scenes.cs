/*
 * Builds the host's three scenes in code and keeps the objects that Program reads or presses in
 * static fields. Each builder makes its GameObjects inactive through Make, adds components, and
 * fills their serialized and private fields by name through Set. Only then does it activate them,
 * so each component's Awake sees the fields and sibling components it needs. Register must run
 * first: it ties scene names to builders and creates the UserInfo asset and person assets that the
 * builders hand to the game's components.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The host's scenes: each builder creates its GameObjects inactive, adds the game's components,
/// fills their serialized fields as a scene file would, and activates them.
/// </summary>
public static class Scenes
{
    /// <summary>The player's choice, an asset that outlives every scene.</summary>
    public static UserInfo UserInfo;

    /// <summary>
    /// Person lists handed to PersonWindow; entries built with open false stay locked.
    /// </summary>
    public static PersonInfo[] Survivors, Maniacs;

    /// <summary>Objects of the last built scenes that the host reads or presses.</summary>
    public static MainWindow Menu;
    /// <summary>
    /// Each scene build overwrites these, so they always point at the latest scene's objects; Bonus
    /// is reassigned by BuildFinal.
    /// </summary>
    public static Button Next, Play, Switch, Bonus, MenuButton;
    public static Text Title, Description, WinTitle, PrizeSS, BankSS;
    public static Image SkillIndicator;
    public static Transform SkillArea;
    /// <summary>
    /// Four slots, one for each survivor indicator built in BuildGame.
    /// </summary>
    public static Image[] StateIcons = new Image[4], HangBars = new Image[4];

    /// <summary>Registers the scenes, the placeholder models and the person assets.</summary>
    public static void Register()
    {
        Engine.RegisterScene("Main", BuildMain);
        Engine.RegisterScene("Game", BuildGame);
        Engine.RegisterScene("Final", BuildFinal);
        // The UserInfo is created once here and not per scene, so choices made in Main are still
        // there when Game and Final are built.
        UserInfo = ScriptableObject.CreateInstance<UserInfo>();
        // Perk arguments are field name and value pairs: "time", 3f sets the perk's time field. A
        // null entry leaves that perk slot empty.
        Survivors = new[]
        {
            Person("Alex", "Quick on his feet.", true, Perk<SprintBurstPerk>("time", 3f, "cooldown", 20f), Perk<AdrenalinePerk>(), Perk<LastManStandingPerk>(), null),
            Person("Mira", "Mends and leads.", true, Perk<LeaderPerk>(), Perk<NoOneLeftBehindPerk>(), Perk<LightweightPerk>("DeductTime", 2f), Perk<OneMoreChancePerk>("GoodArea", 0.1f, "NormalArea", 0.2f)),
            Person("Oleg", "Not yet open.", false)
        };
        Maniacs = new[]
        {
            Person("Butcher", "Hunts with a saw.", true, Perk<HunterPerk>(), Perk<NoEscapePerk>(), Perk<ISeeYouPerk>(), Perk<SuffocatingFogPerk>()),
            Person("Shade", "Not yet open.", false)
        };
    }

    public static void BuildMain()
    {
        // The loader is made only if none exists yet, so rebuilding Main after the loader was kept
        // from an earlier load does not add a second one.
        if (UnityEngine.Object.FindObjectOfType<PhotonLoader>() == null)
        {
            GameObject loader = Make("Photon Loader", null);
            // The loading window is left inactive; only the loader's GameObject is activated.
            Set(loader.AddComponent<PhotonLoader>(), "loadingWindow", Make("Loading Window", loader.transform).AddComponent<Window>());
            loader.SetActive(true);
        }

        GameObject camera = Make("Camera", null);
        CameraMoving moving = camera.AddComponent<CameraMoving>();
        moving.camera = camera.AddComponent<Camera>();
        moving.EffectTime = 1f;
        moving.Positions = new System.Collections.Generic.List<Transform>();
        // Three camera positions at x 0, 2 and 4, one above the ground and five back, for
        // CameraMoving to move between.
        for (int i = 0; i < 3; i++)
        {
            Transform position = Make("Camera Position " + i, null).transform;
            position.position = new Vector3(i * 2f, 1f, -5f);
            moving.Positions.Add(position);
        }
        camera.SetActive(true);

        GameObject canvas = Make("Canvas", null);
        // The client window is never activated here; Program checks its activeSelf after Play to
        // see whether the menu opened it.
        GameObject clientWindow = Make("Client Window", canvas.transform);
        Make("Bonus Window", canvas.transform).AddComponent<Window>();

        GameObject menuObject = Make("Main Window", canvas.transform);
        Menu = menuObject.AddComponent<MainWindow>();
        Set(Menu, "cameraMoving", moving);
        Menu.clientWindow = clientWindow.AddComponent<ClientWindow>();
        // Each menu button calls its MainWindow method directly; the listener is added before the
        // button is activated.
        Menu.SurvivalButton = MakeButton("Survival", menuObject.transform, Menu.Survival);
        Menu.HuntingButton = MakeButton("Hunting", menuObject.transform, Menu.Hunting);
        Menu.SettingButton = MakeButton("Setting", menuObject.transform, Menu.Setting);
        Menu.ExitButton = MakeButton("Exit", menuObject.transform, Menu.Exit);

        GameObject personObject = Make("Person Window", canvas.transform);
        PersonWindow persons = personObject.AddComponent<PersonWindow>();
        Transform p = personObject.transform;
        Text price;
        GameObject perkIcons = Make("Perks", p);
        // Four icons are handed to the private icons field of the PerkUpgrader.
        Set(perkIcons.AddComponent<PerkUpgrader>(), "icons", Images(perkIcons.transform, 4));
        perkIcons.SetActive(true);
        // These buttons get no listener here; they reach PersonWindow only through the fields set
        // below.
        Switch = MakeButton("Switch", p, null);
        Next = MakeButton("Next", p, null);
        Play = MakeButton("Play", p, null);
        Bonus = MakeButton("Bonus", p, persons.GetBonus);
        Title = MakeText("Title", p);
        Description = MakeText("Description", p);
        MakeText("Play Label", Play.transform, "Play").gameObject.AddComponent<TransScript>();
        // BankSS keeps the SS text inside the bank CoinText so Program can print the bank.
        CoinText bank = MakeCoins("Bank", p, out BankSS);
        // Field names must match PersonWindow's declared fields exactly, as they stand; a name
        // that matches no field is skipped by Set without an error.
        Set(persons, "userInfo", UserInfo, "perkUpgrader", perkIcons.GetComponent<PerkUpgrader>(), "cameraMoving", moving,
            "SwichButton", Switch, "NextButton", Next, "PrevButton", MakeButton("Prev", p, null), "BackButton", MakeButton("Back", p, null),
            "GameButton", Play, "BonusButton", Bonus, "PriceButton", MakeButton("Price", p, null),
            "TitleText", Title, "DescriptionText", Description, "ClosePersonText", MakeText("Locked", p, "Locked"), "BonusCountText", MakeText("Bonus Time", p),
            "PriceText", MakeCoins("Price", p, out price), "MoneyText", bank, "survivorSprite", new Sprite(), "maniacSprite", new Sprite(),
            "survivors", Models(Survivors, p), "maniacs", Models(Maniacs, p));
        // The person window object itself is not activated here, only its children and the menu.
        canvas.SetActive(true);
        menuObject.SetActive(true);
    }

    public static void BuildGame()
    {
        GameObject rules = Make("Role Controller", null);
        // The private generatorCount field of RoleController is set to 2, while three generators
        // are built below.
        Set(rules.AddComponent<RoleController>(), "generatorCount", 2);
        rules.SetActive(true);

        GameObject canvas = Make("Canvas", null);
        // The progress window is built inactive; Activator shows it when an activation starts.
        Set(Make("Activable Window", canvas.transform).AddComponent<ActivableWindow>(), "progressBar", MakeImage("Progress", canvas.transform));
        GameObject skill = Make("Skill Check Window", canvas.transform);
        SkillArea = Make("Area", skill.transform).transform;
        SkillIndicator = MakeImage("Indicator", skill.transform);
        // The skill check window stays inactive until Activator shows it. Its area and indicator
        // are also stored for Program.Run to read the angles.
        Set(skill.AddComponent<SkillCheckWindow>(), "Area", SkillArea, "NormalArea", MakeImage("Normal", SkillArea), "GoodArea", MakeImage("Good", SkillArea), "Indicator", SkillIndicator);
        // The area is activated on its own so its images are ready once the window is shown.
        SkillArea.gameObject.SetActive(true);
        Make("Flash Window", canvas.transform).AddComponent<Image>().gameObject.AddComponent<FlashWindow>();
        Make("Activate Button", canvas.transform).AddComponent<Image>().gameObject.AddComponent<ActivateButton>().gameObject.SetActive(true);

        GameObject hud = Make("Statistics", canvas.transform);
        // SurvIndicator is a private nested type, so it is reached by reflection.
        Type indicatorType = typeof(GameStatistics).GetNestedType("SurvIndicator", BindingFlags.NonPublic);
        // A typed array is needed because FieldInfo.SetValue rejects an object[] for a field of
        // SurvIndicator[].
        Array indicators = Array.CreateInstance(indicatorType, 4);
        for (int i = 0; i < 4; i++)
        {
            // The true argument lets a non-public constructor be used.
            object indicator = System.Activator.CreateInstance(indicatorType, true);
            StateIcons[i] = MakeImage("State " + i, hud.transform);
            Image full = MakeImage("Hang " + i, hud.transform);
            HangBars[i] = MakeImage("Bar", full.transform);
            Set(indicator, "stateImages", StateIcons[i], "fullHpImages", full, "hpImages", HangBars[i]);
            indicators.SetValue(indicator, i);
        }
        GameStatistics statistics = hud.AddComponent<GameStatistics>();
        Set(statistics, "SurvIndicators", indicators, "GenerateCount", MakeText("Generators", hud.transform));
        // For each SurvivorState name, a field with "StateSprite" appended is filled: Wounded
        // gives WoundedStateSprite. A state with no such field is skipped.
        foreach (string state in Enum.GetNames(typeof(SurvivorState)))
            Set(statistics, state + "StateSprite", new Sprite { name = state });
        hud.SetActive(true);
        canvas.SetActive(true);

        // Generators stand at x 10, 20 and 30 on z 10, each with a 1.5 trigger radius to reach
        // them.
        for (int i = 0; i < 3; i++)
        {
            GameObject generator = Make("Generator " + i, null, new Vector3(10f * (i + 1), 0f, 10f), 1.5f);
            generator.tag = "Generator";
            generator.AddComponent<XRayObject>();
            Generator repaired = generator.AddComponent<Generator>();
            repaired.light = generator.AddComponent<Light>();
            // The generator is added to its PhotonView's observed components so its state is
            // passed over the network.
            repaired.photonView.ObservedComponents.Add(repaired);
            GeneratorRepairObject repair = generator.AddComponent<GeneratorRepairObject>();
            // Per ActivatableObject's rule, a skill check comes every 15 seconds of repair.
            repair.SkillCheckPeriod = 15f;
            repair.Icon = new Sprite { name = "Repair" };
            generator.SetActive(true);
        }
        // A radius of 0 gives the gallows no collider.
        GameObject gallows = Make("Gallows", null, new Vector3(-10f, 0f, 10f), 0f);
        gallows.tag = "Gallows";
        gallows.AddComponent<ActivatableManager>();
        Set(gallows.AddComponent<Gallows>(), "Hook", Make("Hook", gallows.transform, gallows.transform.position + Vector3.up, 0f).transform);
        gallows.SetActive(true);

        // The exit is left inactive; Door.Open is the only shown code that activates it.
        GameObject exit = Make("Exit", null, new Vector3(0f, 0f, 30f), 1f);
        exit.AddComponent<ExitDoor>();
        GameObject door = Make("Door", null, new Vector3(0f, 0f, 28f), 0f);
        Set(door.AddComponent<Door>(), "exit", exit);
        door.SetActive(true);
        GameObject lever = Make("Door Lever", null, new Vector3(3f, 0f, 25f), 1.5f);
        lever.tag = "DoorLever";
        lever.AddComponent<Animator>();
        Set(lever.AddComponent<DoorLever>(), "door", door.GetComponent<Door>());
        lever.AddComponent<DoorLeverObject>().Icon = new Sprite { name = "Lever" };
        lever.SetActive(true);

        // As the matchmaking would: the local player plays his role; beside a survivor the second
        // player is the hunter; everyone else survives.
        int players = PhotonNetwork.inRoom ? PhotonNetwork.room.PlayerCount : 1;
        // Ids start at 1, and only id 2 takes the opposite role of a local survivor. For example,
        // 3 players with ManiacMod false make id 1 a survivor, id 2 the maniac and id 3 a
        // survivor. Offline, only the local user is made.
        for (int id = 1; id <= players; id++)
            MakeUser(id, id == 1 ? UserInfo.ManiacMod : id == 2 && !UserInfo.ManiacMod);

        GameObject perks = Make("Perks", canvas.transform);
        PerkButton[] buttons = new PerkButton[4];
        for (int i = 0; i < 4; i++)
        {
            buttons[i] = MakeButton("Perk " + i, perks.transform, null).gameObject.AddComponent<PerkButton>();
            Set(buttons[i], "cooldownImage", MakeImage("Cooldown", buttons[i].transform));
        }
        // Four perk buttons, each with a cooldown image, go to PerkManager together with the
        // shared UserInfo.
        Set(perks.AddComponent<PerkManager>(), "userInfo", UserInfo, "PerkButtons", buttons);
        perks.SetActive(true);
    }

    public static void BuildFinal()
    {
        GameObject window = Make("Winnings Window", null);
        WinningsWindow winnings = window.AddComponent<WinningsWindow>();
        winnings.userInfo = UserInfo;
        // The text fields are also kept in statics so Program can read the results.
        winnings.Title = WinTitle = MakeText("Title", window.transform);
        winnings.SS = PrizeSS = MakeText("SS", window.transform);
        winnings.SE = MakeText("SE", window.transform);
        winnings.BonusText = MakeText("Bonus", window.transform, "+100 SS");
        // Bonus is pointed at the results button, replacing the Main scene's one.
        winnings.BonusButton = Bonus = MakeButton("Bonus", window.transform, winnings.GetBonus);
        winnings.PlayerPosition = Make("Player Position", window.transform).transform;
        MenuButton = MakeButton("Menu", window.transform, winnings.ShowMenu);
        window.SetActive(true);
    }

    /// <summary>A player's character: a survivor with his trail and what others do to him, or the hunter.</summary>
    private static void MakeUser(int id, bool maniac)
    {
        // Users stand 3 units apart along x. The maniac gets a trigger radius of 2, a survivor
        // 0.5.
        GameObject user = Make(maniac ? "Maniac" : "Survivor " + id, null, new Vector3(id * 3f, 0f, 0f), maniac ? 2f : 0.5f);
        // The owner id is the player's id, so the user with id 1 is the local player's.
        user.AddComponent<PhotonView>().ownerId = id;
        if (maniac)
        {
            AudioClip saw = new AudioClip { name = "Saw" };
            // The clip is named Saw, the same text given to the maniac's attackSound field.
            Set(user.AddComponent<SoundPlayer>(), "clips", new[] { saw });
            Set(user.AddComponent<Maniac>(), "attackSound", "Saw");
        }
        else
        {
            FootprintController footprints = user.AddComponent<FootprintController>();
            // The blood effect object is built inactive as a child of the survivor.
            footprints.bloodEffect = Make("Blood", user.transform);
            Set(footprints, "Distance", 1f);
            user.AddComponent<Survivor>();
            user.AddComponent<HealableObject>().Icon = new Sprite { name = "Heal" };
            user.AddComponent<HealSelfObject>().Icon = new Sprite { name = "Heal Self" };
            user.AddComponent<OneMoreChanceObject>();
        }
        user.SetActive(true);
    }

    /// <summary>A grenade thrown from a place in a direction, as its prefab would be spawned.</summary>
    public static Grenade ThrowGrenade(Vector3 place, Vector3 direction)
    {
        // No radius is passed, so the grenade gets no trigger collider.
        GameObject gameObject = Make("Grenade", null, place);
        gameObject.AddComponent<Rigidbody>();
        gameObject.AddComponent<MeshRenderer>();
        Grenade grenade = gameObject.AddComponent<Grenade>();
        // The direction goes into the field as it is named.
        grenade.diraction = direction;
        grenade.Boom = Make("Boom", gameObject.transform);
        gameObject.SetActive(true);
        return grenade;
    }

    private static PersonInfo Person(string name, string description, bool open, params Perk[] perks)
    {
        GameObject model = new GameObject(name + " Model");
        // The model is stored under the same path that ModelPrefabPath holds, so loading by that
        // path finds it. A person with no perks gets an empty ActivePerks array.
        Engine.RegisterResource("Models/" + name, model);
        return new PersonInfo { Name = name, Description = description, Open = open, ModelPrefabPath = "Models/" + name, perks = new PerkSet { ActivePerks = perks } };
    }

    private static T Perk<T>(params object[] fields) where T : Perk
    {
        T perk = ScriptableObject.CreateInstance<T>();
        // The title is the type name without Perk: SprintBurstPerk gives SprintBurst.
        perk.Title = typeof(T).Name.Replace("Perk", "");
        perk.SpriteAvailable = new Sprite { name = perk.Title };
        perk.SpriteNotAvailable = new Sprite { name = perk.Title + " (not ready)" };
        Set(perk, fields);
        return perk;
    }

    private static PersonInfoComponent[] Models(PersonInfo[] infos, Transform parent)
    {
        PersonInfoComponent[] models = new PersonInfoComponent[infos.Length];
        for (int i = 0; i < infos.Length; i++)
        {
            // Each model object is named after its person and carries its PersonInfo.
            models[i] = Make(infos[i].Name, parent).AddComponent<PersonInfoComponent>();
            models[i].data = infos[i];
        }
        return models;
    }

    /// <summary>Makes an inactive GameObject; a radius above 0 gives it a trigger collider.</summary>
    public static GameObject Make(string name, Transform parent, Vector3 position = default(Vector3), float radius = 0f)
    {
        GameObject gameObject = new GameObject(name);
        // The object is deactivated before anything is added, so components added afterwards do
        // not run Awake until the caller activates the object.
        gameObject.SetActive(false);
        gameObject.transform.SetParent(parent);
        gameObject.transform.position = position;
        // Only a radius above 0 adds a collider, and that collider is always a trigger.
        if (radius > 0)
        {
            Collider collider = gameObject.AddComponent<Collider>();
            collider.radius = radius;
            collider.isTrigger = true;
        }
        return gameObject;
    }

    private static Image MakeImage(string name, Transform parent)
    {
        Image image = Make(name, parent).AddComponent<Image>();
        image.gameObject.SetActive(true);
        return image;
    }

    private static Image[] Images(Transform parent, int count)
    {
        Image[] images = new Image[count];
        for (int i = 0; i < count; i++)
            images[i] = MakeImage("Icon " + i, parent);
        return images;
    }

    private static Text MakeText(string name, Transform parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        label.gameObject.SetActive(true);
        return label;
    }

    private static CoinText MakeCoins(string name, Transform parent, out Text ss)
    {
        GameObject coins = Make(name, parent);
        Set(coins.AddComponent<CoinText>(), "ssText", ss = MakeText("SS", coins.transform), "seText", MakeText("SE", coins.transform));
        coins.SetActive(true);
        // The component is fetched again after activation and returned.
        return coins.GetComponent<CoinText>();
    }

    private static Button MakeButton(string name, Transform parent, UnityAction onClick)
    {
        GameObject gameObject = Make(name, parent);
        // The Image is added before the Button on the same object.
        gameObject.AddComponent<Image>();
        Button button = gameObject.AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        gameObject.SetActive(true);
        return button;
    }

    /// <summary>Fills fields by name, private serialized ones included, as a scene file does.</summary>
    public static void Set(object target, params object[] namesAndValues)
    {
        // Values are read in pairs: an even index holds a field name and the next index its value.
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            // The search climbs base types because GetField does not return private fields
            // declared in a base class; the first type that declares the name wins.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                {
                    // SetValue throws if the value's type does not fit the field.
                    field.SetValue(target, namesAndValues[i + 1]);
                    break;
                }
            }
        }
    }
}
