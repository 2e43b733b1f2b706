/*
 * Register hands EngineHost one builder per scene name, and each builder makes GameObjects with
 * Make, then calls Wire to fill the public references still empty with children named after the
 * fields, recursing into them. The run scene first fills two PoolManager pools, "ModelPool" with
 * animated models named by ModelData and "ItemPool" with items carrying trigger boxes, then builds
 * the runner and the interface. Both scenes share UIRoot and CommonObjects. The order within a
 * builder matters: Wire fills only null fields, so every reference set by hand has to be set
 * before its owner is wired.
 */
using System;
using System.Reflection;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Builds the two scenes from the game's own classes, as the engine would load them: every
/// object, child and field that the scripts look up. Art is blank: named sprites, clips with a
/// length, empty materials.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These names are the strings LoadScene receives, from Program's commands and from buttons
        // such as ScoreBox's "UIScene" and "GameScene".
        EngineHost.RegisterScene("UIScene", BuildUIScene);
        EngineHost.RegisterScene("GameScene", BuildGameScene);
    }

    #region UIScene
    private static void BuildUIScene()
    {
        Transform root = UIRoot();
        CommonObjects(root);
        UIController ui = Make<UIController>("UIController", root);
        // Only fields declared exactly as UIBoxBase get a generic box, named after the field with
        // a capital first letter, so mainInterface becomes "MainInterface".
        foreach (FieldInfo field in typeof(UIController).GetFields())
        {
            if (field.FieldType == typeof(UIBoxBase))
            {
                field.SetValue(ui, CommonBox(field.Name, root));
            }
        }
        // These boxes are set by hand before Wire(ui) further down, so Wire, which skips non-null
        // fields, keeps them.
        ui.settingBox = Wire(Make<SettingBoxControl>("SettingBox", root, false));
        ui.giftBox = Wire(Make<GiftBox>("GiftBox", root, false));
        ui.activityCenterBox = Wire(Make<ActivityCenterControl>("ActivityCenterBox", root, false));
        ui.shopBox = Wire(Make<GameShopBox>("ShopBox", root, false));

        NewTurnplateBoxControl turnplate = Make<NewTurnplateBoxControl>("NewTurnplateBox", root, false);
        turnplate.FlashPointTran = Make<Transform>("FlashPoint", turnplate.transform);
        for (int i = 0; i < 14; i++)
        {
            Make<tk2dSprite>("Sprite" + i, turnplate.FlashPointTran);
        }
        turnplate.TurnplateAwardTran = Make<tk2dSprite>("TurnplateAward", turnplate.transform, false).transform;
        turnplate.AwardCount = Make<tk2dTextMesh>("AwardCount", turnplate.transform).transform;
        ui.newTurnplateBox = Wire(turnplate);
        // The main interface starts active; the common boxes are made inactive.
        ui.mainInterface.gameObject.SetActive(true);
        Wire(ui);

        AotemanZaohuan zaohuan = Wire(Make<AotemanZaohuan>("AotemanZaohuan", root));
        // The model box, which this code does not hold, would call Init.
        zaohuan.Init();
        // Wire creates SecondSureBox as a child and it is then hidden, so it starts inactive while
        // its box stays active.
        Wire(Make<OneKeyFullLevelBox>("OneKeyFullLevelBox", root)).SecondSureBox.SetActive(false);

        // Built with no parent and registered as the prefab "UIScene/GameShopItem", so the
        // template stays outside the UI root.
        ShopItem shopItem = Wire(Make<ShopItem>("GameShopItem", null));
        EngineHost.RegisterPrefab("UIScene/GameShopItem", shopItem.gameObject);
    }

    private static CommonBoxControl CommonBox(string field, Transform root)
    {
        // The object name is also the UIBoxType text to parse: field shopBox gives "ShopBox".
        CommonBoxControl box = Make<CommonBoxControl>(char.ToUpper(field[0]) + field.Substring(1), root, false);
        // The sign-in box has no UIBoxType of its own.
        Enum.TryParse(field == "strengthBox" ? "StrngthBox" : box.name, out box.boxType);
        return box;
    }
    #endregion

    #region GameScene
    /// <summary>
    /// Each name is both a clip name for Animation and a public AnimationSet field of
    /// AnimationManager; a name without such a field makes GetField return null and Model throw.
    /// </summary>
    private static readonly string[] ClipNames =
    {
        "run", "turnLeft", "turnRight", "jumpUp1", "jumpUp2", "roll", "fly", "dead1", "dead2", "preFly", "lastFly",
        "springJump", "opening", "win", "standUp", "jiNeng1", "jiNeng2", "fall1", "fall2", "lowSpeedBuffer",
        "highSpeedBuffer", "flyTurnLeft", "flyTurnRight", "preAcceleration", "Accelerationing", "lastAcceleration",
    };

    private static void BuildGameScene()
    {
        SpawnPool models = PoolManager.Pools.Create("ModelPool");
        // Model ids come in blocks per kind: kind 1 starts at 101, kind 2 at 201 and so on, and a
        // block ends at the first id with no prefab name, so a kind with no 101-style entry adds
        // nothing.
        for (int kind = 1; kind <= 5; kind++)
        {
            for (int id = kind * 100 + 1; ModelData.Instance.GetPrefabName(id) != null; id++)
            {
                models.AddPrefab(Model(ModelData.Instance.GetPrefabName(id)));
            }
        }

        SpawnPool items = PoolManager.Pools.Create("ItemPool");
        items.AddPrefab(Item<ItemBase>("Coin", ItemType.Coin));
        foreach (ItemType type in new[] { ItemType.CaiSeXing, ItemType.ChaoRenJieZhi, ItemType.SaiWenJieZhi })
        {
            items.AddPrefab(Item<ItemBase>(type.ToString(), type));
        }
        foreach (ItemType type in new[] { ItemType.JumpObstacle, ItemType.LadderBusObstacle, ItemType.LittleObstacle, ItemType.DinosaurObstacle, ItemType.TollStation })
        {
            items.AddPrefab(Item<ObstacleBase>(type.ToString(), type));
        }
        // LeftTollStation reuses the TollStation type under its own prefab name, so both can be
        // spawned by name.
        items.AddPrefab(Item<ObstacleBase>("LeftTollStation", ItemType.TollStation));
        items.AddPrefab(Item<RollObstacle>("RollObstacle", ItemType.RollObstacle));
        items.AddPrefab(Item<RollObstacle>("RollAndJump", ItemType.RollAndJump));
        items.AddPrefab(Item<TruckObstacle>("TruckObstacle", ItemType.TruckObstacle));
        // Arrows, the mission icon and the skill effect are added without trigger boxes.
        items.AddPrefab(Wire(Make<ArrowEffect>("TargetArrow", null)).transform);
        items.AddPrefab(Wire(Make<ArrowEffect>("DangerArrow", null)).transform);
        items.AddPrefab(Wire(Make<UIMissinAnim>("MissionIcon", null)).transform);
        Transform mustKill = Make<Transform>("MustKillSkill", null);
        for (int i = 1; i <= 5; i++)
        {
            Make<ParticleSystem>("MustKill" + i, mustKill, false);
        }
        items.AddPrefab(mustKill);
        // One monster per side, named from the enum text, SuperMonstorRoadLeft and
        // SuperMonstorRoadRight; the trigger child is 5 wide against the items' 1.2.
        foreach (SuperMosterPos side in new[] { SuperMosterPos.RoadLeft, SuperMosterPos.RoadRight })
        {
            SuperMonstor monster = Wire(Make<SuperMonstor>("SuperMonstor" + side, null));
            monster.pos = side;
            Trigger(Make<SuperMonstorTriggle>("Trigger", monster.transform), new Vector3(5, 2, 1));
            items.AddPrefab(monster.transform);
        }

        // The runner is built first so the manager's playerController can be set by hand before
        // Wire(manager) runs.
        PlayerController player = Runner();
        Transform root = UIRoot();
        CommonObjects(root);
        UIManager manager = Make<UIManager>("UIManager", root);
        manager.playerController = player;
        manager.playerUI = Make<PlayerUI>("PlayerUI", root, false);
        manager.playerUI.MagnetTimeProgress = Bar("MagnetTimeProgress", manager.playerUI.transform);
        manager.playerUI.ProtectOnceTimeProgress = Bar("ProtectOnceTimeProgress", manager.playerUI.transform);
        Wire(manager.playerUI);
        manager.gameStartBox = Wire(Make<GameStartBox>("GameStartBox", root, false));
        manager.gameRecordBox = Wire(Make<GameRecordBox>("GameRecordBox", root, false));
        // The resume box starts active but its NumberText, created by Wire, is hidden.
        manager.gameResumeBox = Wire(Make<GameResumeBox>("GameResumeBox", root));
        manager.gameResumeBox.NumberText.gameObject.SetActive(false);
        manager.pauseBox = Make<PauseBox>("PauseBox", root, false);
        manager.scoreBox = Make<ScoreBox>("ScoreBox", root, false);
        // HomeBt and AgainBt are set before Wire so it keeps them; these two colliders are what
        // ScoreBox turns off and on.
        manager.scoreBox.buttonColliders = new[] { Make<BoxCollider>("HomeBt", manager.scoreBox.transform), Make<BoxCollider>("AgainBt", manager.scoreBox.transform) };
        Wire(manager.scoreBox);

        // DiscountGiftEffect hangs under the UI root, not the pay box, yet it gets the same Item1
        // to Item5 slots as the pay box's GiftItem.
        GamePayBox pay = Make<GamePayBox>("GamePayBox", root, false);
        pay.GiftItem = GiftItems(Make<Transform>("GiftItem", pay.transform));
        pay.discountGiftEffect = Make<DiscountGiftEffect>("DiscountGiftEffect", root, false);
        GiftItems(pay.discountGiftEffect.transform);
        manager.gamePayBox = Wire(pay);
        Wire(manager);

        Wire(Make<MissionPromptCheckManager>("MissionPromptCheckManager", null));
        Make<CameraFollow>("CameraFollow", Make<CameraController>("Main Camera", null).transform);
        // ShowMission stays active while its text starts hidden; Show turns the text on and hides
        // it again 2.5 s later.
        Wire(Make<ShowMission>("ShowMission", root)).missionText.gameObject.SetActive(false);
        Wire(Make<MissionState>("MissionState", null));
        Wire(Make<PlayerInfo>("PlayerInfo", null));
    }

    private static Transform Model(string name)
    {
        Animation animation = Make<Animation>(name, null);
        AnimationManager manager = animation.gameObject.AddComponent<AnimationManager>();
        foreach (string clipName in ClipNames)
        {
            AnimationClip clip = new AnimationClip();
            clip.name = clipName;
            // Roll lasts 0.8 s and every other clip 0.5 s, so anything waiting on a clip ends
            // after these times.
            clip.length = clipName == "roll" ? 0.8f : 0.5f;
            animation.AddClip(clip, clipName);
            AnimationManager.AnimationSet set = new AnimationManager.AnimationSet();
            set.animation = clip;
            typeof(AnimationManager).GetField(clipName).SetValue(manager, set);
        }
        // Body gets an empty Material, so code reading its sharedMaterial finds one; Bip01 and
        // Bip02 are bare children for lookups by name.
        Make<SkinnedMeshRenderer>("Body", animation.transform).sharedMaterial = new Material();
        Make<Transform>("Bip01", animation.transform);
        Make<Transform>("Bip02", animation.transform);
        return animation.transform;
    }

    private static Transform Item<T>(string name, ItemType type) where T : ItemBase
    {
        // Each item gets a 1.2 by 2 by 1 trigger box standing on its origin and the "Item" tag.
        T item = Trigger(Make<T>(name, null), new Vector3(1.2f, 2, 1));
        item.itemType = type;
        item.tag = "Item";
        if (item is ObstacleBase)
        {
            // The solid body, untagged: a runner changing lanes into it is stopped at its side.
            Trigger(Make<Transform>("Body", item.transform), new Vector3(1.2f, 2, 1)).GetComponent<BoxCollider>().isTrigger = false;
        }
        return item.transform;
    }

    private static T Trigger<T>(T part, Vector3 size) where T : Component
    {
        BoxCollider box = part.gameObject.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        // The center is raised by half the height so the box's bottom sits on the origin: a height
        // of 2 gives center y 1.
        box.center = new Vector3(0, size.y / 2, 0);
        return part;
    }

    private static PlayerController Runner()
    {
        GameObject runner = new GameObject("Player");
        runner.tag = "Player";
        runner.AddComponent<CharacterController>();
        PlayerController player = runner.AddComponent<PlayerController>();
        // Both key and touch input are on, so Program's key and swipe commands both reach the
        // controller.
        player.keyInput = true;
        player.touchInput = true;
        // The magnet, enlarge and reduce checks start inactive, so their large triggers (8 by 4 by
        // 12, 6 by 4 by 3, 6 by 4 by 12) take no part until switched on.
        player.magnetCheck = Trigger(Make<MagnetCheck>("MagnetCheck", runner.transform, false), new Vector3(8, 4, 12)).gameObject;
        player.enlargeCheck = Trigger(Make<EnlargeCheck>("EnlargeCheck", runner.transform, false), new Vector3(6, 4, 3)).gameObject;
        player.reduceHideItem = Trigger(Make<Transform>("ReduceHideItem", runner.transform, false), new Vector3(6, 4, 12)).gameObject;
        Make<ParticleSystem>("Effect", player.reduceHideItem.transform);
        // The active checks are thin slabs along z: ItemTypeCheck 3 units behind the runner,
        // ItemAnimationCheck 25 ahead and MissionPromptCheck 40 ahead.
        Trigger(Make<ItemTypeCheck>("ItemTypeCheck", runner.transform), new Vector3(6, 4, 1)).transform.localPosition = new Vector3(0, 0, -3);
        Trigger(Make<ItemAnimationCheck>("ItemAnimationCheck", runner.transform), new Vector3(12, 4, 1)).transform.localPosition = new Vector3(0, 0, 25);
        Trigger(Make<MissionPromptCheck>("MissionPromptCheck", runner.transform), new Vector3(12, 4, 1)).transform.localPosition = new Vector3(0, 0, 40);
        Wire(player);
        // Wire(player) above created these objects, so they exist here to be hidden; all eight
        // start inactive.
        foreach (GameObject part in new[] { player.protectShield, player.shadow, player.startRunParticle.gameObject, player.speedUpParticle.gameObject,
            player.flyParticle.gameObject, player.bianShenParticle.gameObject, player.magnetBodyParticle.gameObject, player.magnetHeadParticle.gameObject })
        {
            part.SetActive(false);
        }
        return player;
    }

    private static ProgressBar Bar(string name, Transform parent)
    {
        ProgressBar bar = Make<ProgressBar>(name, parent, false);
        bar.ProgressMask = Make<tk2dUIMask>("Mask", bar.transform);
        return bar;
    }

    /// <summary>
    /// Slots Item1 to Item5, each an icon with a Count text, as GamePayBox fills them.
    /// </summary>
    private static Transform GiftItems(Transform parent)
    {
        for (int i = 1; i <= 5; i++)
        {
            // Each slot is a sprite ItemN holding a text child named Count.
            Make<tk2dTextMesh>("Count", Make<tk2dSprite>("Item" + i, parent).transform);
        }
        return parent;
    }
    #endregion

    #region Both scenes
    /// <summary>
    /// The 2D interface hangs far above the road, so its buttons never touch the runner.
    /// </summary>
    private static Transform UIRoot()
    {
        Transform root = new GameObject("UI Root").transform;
        root.position = new Vector3(0, 1000, 0);
        return root;
    }

    private static void CommonObjects(Transform root)
    {
        // BlackBG is created by Wire and then hidden, so the backdrop starts off.
        Wire(Make<BlackBGControl>("BlackBGControl", root)).BlackBG.gameObject.SetActive(false);
        Wire(Make<PublicSceneObject>("PublicSceneObject", null));
        Wire(Make<AudioManger>("AudioManger", null));
        Wire(Make<PlatformSetting>("PlatformSetting", null));
        LoadingPage page = Wire(Make<LoadingPage>("LoadingPage", null));
        // LoadingPage is placed in the scene and also registered as the prefab
        // "UIScene/LoadingPage".
        EngineHost.RegisterPrefab("UIScene/LoadingPage", page.gameObject);
    }

    /// <summary>
    /// A new object holding one T (a Transform gives the plain object).
    /// </summary>
    private static T Make<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return (T)Make(typeof(T), name, parent, active);
    }

    private static Component Make(Type type, string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // The local position is reset after parenting, so a child sits on its parent's origin;
            // anything under the UI root therefore sits at y 1000.
            go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;
        }
        go.SetActive(active);
        // For Transform no component is added: the object's own transform is returned.
        return type == typeof(Transform) ? go.transform : go.AddComponent(type);
    }

    /// <summary>
    /// Fills every empty inspector field of a component with a child named after the field,
    /// as the scene's author would have dragged it in.
    /// </summary>
    private static T Wire<T>(T component) where T : Component
    {
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            // Set fields are skipped so references assigned by hand survive, as are
            // [HideInInspector] fields and abstract types, which cannot be built.
            if (field.GetValue(component) != null || field.IsDefined(typeof(HideInInspector)) || type.IsAbstract)
            {
                continue;
            }
            // Arrays get an empty array of their element type; value-type fields such as bool or
            // int read as boxed values, never null, so the check above always skips them.
            if (type.IsArray)
            {
                field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
            }
            else if (type == typeof(GameObject))
            {
                // A GameObject field gets a bare child named after the field, so protectShield
                // becomes a child "protectShield".
                field.SetValue(component, Make<Transform>(field.Name, component.transform).gameObject);
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                // Component fields recurse: the new child is wired in turn, so one reference can
                // build a whole subtree, while other reference types such as string stay null.
                field.SetValue(component, Wire(Make(type, field.Name, component.transform)));
            }
        }
        return component;
    }
    #endregion
}
