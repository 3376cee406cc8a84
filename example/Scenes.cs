// The scenes, built in code as the .unity files would hold them: just the objects and fields the
// game's scripts look up or bind. The scripts themselves compute everything else.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each scene in code. Register maps scene names to builder methods, and each builder
/// creates objects with Obj and Add and fills the fields the scripts read. Panels that must start
/// hidden are deactivated after they are built. Targets is filled while buttons are made and is
/// read by Host's click command.
/// </summary>
public static class Scenes
{
    /// <summary>Buttons whose OnClick calls a method on an object outside their own parents.</summary>
    public static readonly Dictionary<GameObject, GameObject> Targets = new Dictionary<GameObject, GameObject>();

    /// <summary>
    /// The order sets the car index: Gameplay adds car prefabs to game.Cars in this order and Menu
    /// builds FrameSelectCar's carview in it, so 0 is Buggy and 3 is SemiTruck.
    /// </summary>
    static readonly string[] CarNames = { "Buggy", "Jeep", "Truck", "SemiTruck" };

    public static void Register()
    {
        // These are the names that "load" and Start must use; the menu scene is registered as
        // "NewMenu".
        Engine.RegisterScene("Init", Init);
        Engine.RegisterScene("NewMenu", Menu);
        Engine.RegisterScene("Gameplay", Gameplay);
        Engine.RegisterScene("Trade", Trade);
        // Removing a handler that is not subscribed does nothing in C#, so repeated Register calls
        // leave exactly one Landed handler.
        Engine.SceneLoaded -= Landed;
        Engine.SceneLoaded += Landed;
    }

    /// <summary>
    /// SetParent with false keeps local values, and a null parent makes a root. x and y are then
    /// local to the parent, and z is set to 0.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Returns the new component, so callers reach its object through .gameObject or .transform.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component
    {
        return Obj(name, parent, x, y).AddComponent<T>();
    }

    static UILabel Label(string name, Transform parent, string text = "")
    {
        UILabel label = Add<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// With a target, the button is recorded in Targets, so Host's click sends the handler name to
    /// that target rather than up the button's own parents.
    /// </summary>
    static GameObject Button(string name, Transform parent, Component target = null)
    {
        GameObject go = Add<UIButton>(name, parent).gameObject;
        if (target != null) Targets[go] = target.gameObject;
        return go;
    }

    /// <summary>
    /// Creates one child per name in the order given, so names "1", "2", "3" are reached as "#0",
    /// "#1", "#2".
    /// </summary>
    static GameObject[] Children(Transform parent, params string[] names)
    {
        return names.Select(n => Obj(n, parent)).ToArray();
    }

    /// <summary>
    /// The clip has only a name, which is what Show prints in its "plays" entries.
    /// </summary>
    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// The camera is a root named "MainCamera" with orthographic size 5 unless given another, and
    /// it carries a UICamera.
    /// </summary>
    static void Camera(float size = 5f)
    {
        UnityEngine.Camera cam = Add<UnityEngine.Camera>("MainCamera");
        cam.orthographicSize = size;
        cam.gameObject.AddComponent<UICamera>();
    }

    /// <summary>
    /// The Start button has no target, so a click on it goes up its parents to InitialController.
    /// The IAPurchase overlay starts inactive.
    /// </summary>
    static void Init()
    {
        Camera();
        Button("Start", Add<InitialController>("InitialController").transform);
        IAPurchase purchase = Add<IAPurchase>("IAPurchase");
        purchase.widget = Add<UIWidget>("Overlay", purchase.transform);
        purchase.widget.gameObject.SetActive(false);
    }

    /// <summary>
    /// MenuController holds five frame objects, each both a child and a field. Frame buttons have
    /// no targets, so clicks rise through their frame to MenuController.
    /// </summary>
    static void Menu()
    {
        Camera();
        Add<HardwareButtonService>("HardwareButtonService");
        SndManager snd = Add<SndManager>("SndManager");
        snd.Click = Clip("click");
        snd.MenuTheme = Clip("menu_theme");
        Add<TimeManager>("TimeManager");
        MenuController menu = Add<MenuController>("MenuController");

        FrameTasks tasks = Add<FrameTasks>("FrameTasks", menu.transform);
        menu.FrameTasks = tasks.gameObject;
        tasks.buggy = Add<UIToggle>("Buggy", tasks.transform);
        tasks.jeep = Add<UIToggle>("Jeep", tasks.transform);
        tasks.truck = Add<UIToggle>("Truck", tasks.transform);
        tasks.semitruck = Add<UIToggle>("SemiTruck", tasks.transform);
        TotalGoldFrame gold = Add<TotalGoldFrame>("TotalGoldFrame", tasks.transform);
        gold.GoldText = Label("Gold", gold.transform);
        // One Mission prefab is wired here and handed to all four MisionGenerator lists as their
        // MisionPrefab.
        GameObject mission = Engine.Prefab("Mission");
        FrameItemLogic item = mission.AddComponent<FrameItemLogic>();
        item.completedMark = Obj("Completed", mission.transform);
        item.completedMark.SetActive(false);
        item.goButton = Button("Go", mission.transform);
        item.MissionText = Label("Text", mission.transform);
        item.goldPriceText = Label("Prize", mission.transform);
        item.MissionSprite = Add<UI2DSprite>("Sprite", mission.transform);
        // Lists are named Missions0 to Missions3 and sit at x 0, 300, 600 and 900, and carId
        // matches the CarNames index.
        for (int car = 0; car < 4; car++)
        {
            MisionGenerator list = Add<MisionGenerator>("Missions" + car, tasks.transform, 300 * car);
            list.gameObject.AddComponent<UIGrid>();
            list.carId = car;
            list.MisionPrefab = mission;
        }
        Button("Shop", tasks.transform);
        Button("Options", tasks.transform);
        Button("Exit", tasks.transform);

        SelecCarLogic select = Add<SelecCarLogic>("FrameSelectCar", menu.transform);
        menu.FrameSelectCar = select.gameObject;
        select.carview = CarNames.Select(n => Add<SetCarView>(n, select.transform)).ToArray();
        // Each of the four car views gets one CarPartsLevelView per CARPARTSENUM value, which
        // makes 20 in all. Each is named after its enum value, its bodyId is that value's int from
        // 0 to 4, and it has three level children.
        foreach (SetCarView view in select.carview)
            foreach (CARPARTSENUM part in Enum.GetValues(typeof(CARPARTSENUM)))
            {
                CarPartsLevelView levels = Add<CarPartsLevelView>(part.ToString(), view.transform);
                levels.bodyId = (int)part;
                levels.ItemList = Children(levels.transform, "1", "2", "3");
            }
        Button("Play", select.transform);
        Button("Shop", select.transform);
        Button("Ad", select.transform);
        Button("Back", select.transform);

        FrameShopLogic shop = Add<FrameShopLogic>("FrameShop", menu.transform);
        menu.FrameShop = shop.gameObject;
        // Creates four price labels, Price0 to Price3, in productCost order.
        shop.productCost = Enumerable.Range(0, 4).Select(i => Label("Price" + i, shop.transform)).ToArray();
        foreach (string name in new[] { "NoAds", "Coins1", "Coins2", "Coins3", "Back" }) Button(name, shop.transform);

        FrameOptions options = Add<FrameOptions>("FrameOptions", menu.transform);
        menu.FrameOptions = options.gameObject;
        // Sound and music each get separate on and off buttons held as fields.
        options.SoundOn = Button("SoundOn", options.transform);
        options.SoundOff = Button("SoundOff", options.transform);
        options.MusicOn = Button("MusicOn", options.transform);
        options.MusicOff = Button("MusicOff", options.transform);
        Button("Back", options.transform);

        // FrameExit is assigned before its transform is read for the Yes and No buttons.
        menu.FrameExit = Add<FrameExit>("FrameExit", menu.transform).gameObject;
        Button("Yes", menu.FrameExit.transform);
        Button("No", menu.FrameExit.transform);
    }

    static void Gameplay()
    {
        Camera();
        // Only the click clip is set here; with no MenuTheme, this SndManager's Start plays no
        // theme.
        Add<SndManager>("SndManager").Click = Clip("click");
        Add<TimeManager>("TimeManager");
        GameController game = Add<GameController>("GameController");
        game.TownStart = Obj("TownStart").transform;
        game.TownEnd = Obj("TownEnd").transform;
        // CityEnd's collider is a child of TownEnd, and StormCollider is a child of ParticleStorm.
        Add<Collider2D>("CityEnd", game.TownEnd);
        // BigRock starts as a root at (-20, 2) and ParticleStorm at (-30, 2).
        game.BigRock = Obj("BigRock", null, -20, 2).transform;
        game.ParticleStorm = Obj("ParticleStorm", null, -30, 2).transform;
        Add<Collider2D>("StormCollider", game.ParticleStorm);
        game.Terrain = Add<TerrainDisplayer>("Terrain");
        // Three TerrainPiece colliders are placed under Terrain at local x 0, 40 and 80.
        for (int i = 0; i < 3; i++) Add<Collider2D>("TerrainPiece", game.Terrain.transform, 40 * i);
        // Three Coin pickups and one Fuel pickup sit at local x 15, each with ItemCollision and a
        // Collider2D. Use "#N" paths to tell the Coin objects apart.
        foreach (string pickup in new[] { "Coin", "Coin", "Coin", "Fuel" })
        {
            Add<ItemCollision>(pickup, game.Terrain.transform, 15).gameObject.AddComponent<Collider2D>();
        }
        game.Bg = Add<BgBeh>("Bg");
        // DistStep is read right after AddComponent, so the tiles use the value the BgTile holds
        // then; a DistStep of 10 would place Tile0 to Tile3 at x 0, 10, 20 and 30.
        BgTile[] rows = new[] { "Rock1", "Rock2", "Rock3" }.Select(n => Add<BgTile>(n, game.Bg.transform)).ToArray();
        foreach (BgTile row in rows)
            for (int i = 0; i < 4; i++) Obj("Tile" + i, row.transform, row.DistStep * i);
        game.Bg.Rock1 = rows[0];
        game.Bg.Rock2 = rows[1];
        game.Bg.Rock3 = rows[2];
        game.WindSound = new[] { Clip("wind1"), Clip("wind2"), Clip("wind3") };
        game.EngineSound = new[] { Clip("engine1"), Clip("engine2") };
        game.CoinsSound = new[] { Clip("coin1"), Clip("coin2"), Clip("coin3") };
        game.FuelSound = Clip("fuel");
        game.CollisionSound = Clip("collision");
        // Car is used as a method group, so one prefab is built per CarNames entry, in that order.
        game.Cars.AddRange(CarNames.Select(Car));

        CarHud hud = Add<CarHud>("CarHud");
        game.CarHud = hud;
        hud.SprFualBar = Add<UI2DSprite>("FuelBar", hud.transform);
        hud.ProgressFill = Add<UI2DSprite>("Progress", hud.transform);
        hud.TxtMoney = Label("Coins", hud.transform, "0");
        hud.WinLosePopup = Add<WinLosePopup>("WinLosePopup", hud.transform);
        hud.WinLosePopup.Win = Obj("Win", hud.WinLosePopup.transform);
        hud.WinLosePopup.Lose = Obj("Lose", hud.WinLosePopup.transform);
        hud.WinLosePopup.gameObject.SetActive(false);
        Button("Quit", hud.transform);
        // Creates four paddles, Speed0, Brake0, Speed1 and Brake1. Each records its Car index (0
        // or 1) and its Type, and all of them share the same CarHud.
        for (int car = 0; car < 2; car++)
        {
            foreach (Paddle.TYPE type in new[] { Paddle.TYPE.SPEED, Paddle.TYPE.BREAK })
            {
                Paddle paddle = Add<Paddle>((type == Paddle.TYPE.SPEED ? "Speed" : "Brake") + car, hud.transform);
                paddle.CarHud = hud;
                paddle.Type = type;
                paddle.Car = car;
            }
        }
    }

    /// <summary>A car prefab: body with two joints, two wheels, a centre-of-mass marker, part groups and particles.</summary>
    static GameObject Car(string name)
    {
        GameObject root = Engine.Prefab(name);
        // The root sits at local y 2; wheels go 0.8 below it and the centre-of-mass marker 0.3
        // below it.
        root.transform.localPosition = new Vector3(0, 2, 0);
        CarLogic logic = root.AddComponent<CarLogic>();
        CarMovement move = root.AddComponent<CarMovement>();
        // The body carries the Rigidbody2D, two WheelJoint2D components, a Collider2D and a
        // CarCollision. Both wheels get a CarCollision pointing at the same CarLogic, so contacts
        // on the body or the wheels reach one CarLogic.
        GameObject body = Add<Rigidbody2D>("Body", root.transform).gameObject;
        body.AddComponent<WheelJoint2D>();
        body.AddComponent<WheelJoint2D>();
        body.AddComponent<Collider2D>();
        body.AddComponent<CarCollision>().CarLogic = logic;
        // The back wheel sits at local x -1.2 and the front at 1.2. rearWheel and frontWheel are
        // these same objects' transforms.
        move.WheelBack = Wheel("Wheel_Back", root.transform, logic, -1.2f);
        move.WheelFront = Wheel("Wheel_Front", root.transform, logic, 1.2f);
        move.rearWheel = move.WheelBack.transform;
        move.frontWheel = move.WheelFront.transform;
        move.centerOfMass = Obj("CenterOfMass", root.transform, 0, -0.3f).transform;
        // Creates seven part groups, each with children "1", "2" and "3".
        foreach (string group in new[] { "BodyLook", "Engine", "Tank", "Trunk", "1_Wheel_Back", "1_Wheel_Back_2", "1_Wheel_Front" })
        {
            Children(Obj(group, root.transform).transform, "1", "2", "3");
        }
        logic.PSHealthSmoke = Add<ParticleSystem>("HealthSmoke", root.transform);
        logic.PSHealthFire = Add<ParticleSystem>("HealthFire", root.transform);
        logic.RideSmoke = Add<ParticleSystem>("RideSmoke", root.transform);
        logic.TireSmokeRear = Add<ParticleSystem>("TireSmokeRear", root.transform);
        logic.TireSmokeFront = Add<ParticleSystem>("TireSmokeFront", root.transform);
        return root;
    }

    static WheelBeh Wheel(string name, Transform car, CarLogic logic, float x)
    {
        // Each wheel has its own Rigidbody2D, Collider2D and CarCollision, placed at local y -0.8.
        WheelBeh wheel = Add<WheelBeh>(name, car, x, -0.8f);
        wheel.gameObject.AddComponent<Rigidbody2D>();
        wheel.gameObject.AddComponent<Collider2D>();
        wheel.gameObject.AddComponent<CarCollision>().CarLogic = logic;
        return wheel;
    }

    /// <summary>The physics engine's part at a ride's start: every wheel lands on the ground under it.</summary>
    static void Landed(string scene)
    {
        // Acts only after Gameplay loads. It wraps the last Collider2D named TerrainPiece in
        // FindObjectsOfType order and sends it as OnCollisionEnter2D to every WheelBeh found. Last
        // throws InvalidOperationException when no collider has that name.
        if (scene != "Gameplay") return;
        Collision2D ground = new Collision2D { collider = GameObject.FindObjectsOfType<Collider2D>().Last(c => c.name == "TerrainPiece") };
        foreach (WheelBeh wheel in GameObject.FindObjectsOfType<WheelBeh>()) wheel.SendMessage("OnCollisionEnter2D", ground);
    }

    static void Trade()
    {
        Camera();
        // CameraManager gets corner markers at (-30, -20) and (30, 20).
        CameraManager cameras = Add<CameraManager>("CameraManager");
        Obj("LeftDown", cameras.transform, -30, -20);
        Obj("RightUp", cameras.transform, 30, 20);
        // InputController references MainMenu, the UIMap (hidden at start) and the three shop
        // panels assigned further down.
        InputController input = Add<InputController>("InputController");
        input.MainMenu = Add<MainMenu>("MainMenu").gameObject;
        Button("Play", input.MainMenu.transform);
        input.UIMapMenu = Add<UIMap>("UIMap");
        input.UIMapMenu.gameObject.SetActive(false);

        // The truck gets CarLook part anchors, a Particles holder with Smoke (Renderer and a
        // SetOrderInParticle with base order 5), a BtnSkip button and a Bg set to sorting layer
        // "Background" with id 1. Particles, BtnSkip and Bg start inactive.
        CarBeh truck = Add<CarBeh>("Truck");
        Parts(truck.gameObject.AddComponent<CarLook>().transform);
        truck.Particles = Obj("Particles", truck.transform);
        ParticleSystem smoke = Add<ParticleSystem>("Smoke", truck.Particles.transform);
        smoke.gameObject.AddComponent<Renderer>();
        smoke.gameObject.AddComponent<SetOrderInParticle>().baseLayerOrder = 5;
        truck.BtnSkip = Button("BtnSkip", truck.transform);
        truck.Bg = Add<Renderer>("Bg", truck.transform).gameObject;
        SetSortingLayer sorting = truck.Bg.AddComponent<SetSortingLayer>();
        sorting.LayerName = "Background";
        sorting.LayerId = 1;
        truck.Particles.SetActive(false);
        truck.BtnSkip.SetActive(false);
        truck.Bg.SetActive(false);

        string[] towns = { "Riverside", "Hilltop", "Oldmill" };
        for (int i = 0; i < towns.Length; i++)
        {
            // Town i sits at x = -10 + 10i and y = 3 - 4i, giving (-10, 3), (0, -1) and (10, -5).
            // Each is on layer L_Selectable with a 2×2×1 Collider.
            TownBeh town = Add<TownBeh>(towns[i], null, -10 + 10 * i, 3 - 4 * i);
            town.NameTown = towns[i];
            town.gameObject.layer = GAMELayers.L_Selectable;
            Collider collider = town.gameObject.AddComponent<Collider>();
            collider.size = new Vector3(2, 2, 1);
        }

        // ShopTown shares the truck and the UIMap with ShopCar and ShopMoney.
        ShopTown shopTown = Add<ShopTown>("ShopTown");
        input.ShopTownMenu = shopTown;
        shopTown.Car = truck;
        shopTown.UIMapMenu = input.UIMapMenu;
        shopTown.gridTown = Add<UIGrid>("Grid", shopTown.transform);
        shopTown.TxtCarCapacity = Label("Capacity", shopTown.transform);
        shopTown.TxtCarGold = Label("Gold", shopTown.transform);
        shopTown.TxtTownName = Label("TownName", shopTown.transform);
        shopTown.CarTown = Add<CarLook>("CarLook", shopTown.transform);
        Parts(shopTown.CarTown.transform);
        Button("Taverna", shopTown.transform);
        Button("Close", shopTown.transform);
        // The ItemRecord prefab has a UI2DSprite on its root, an ItemSprite child, four amount and
        // price labels, and Buy and Sell buttons.
        shopTown.ItemRecord = Engine.Prefab("ItemRecord");
        ItemRecord record = shopTown.ItemRecord.AddComponent<ItemRecord>();
        shopTown.ItemRecord.AddComponent<UI2DSprite>();
        Add<UI2DSprite>("ItemSprite", record.transform);
        record.TxtCarAmount = Label("CarAmount", record.transform);
        record.TxtTownAmount = Label("TownAmount", record.transform);
        record.TxtBuyPrice = Label("BuyPrice", record.transform);
        record.TxtSellPrice = Label("SellPrice", record.transform);
        Button("Buy", record.transform);
        Button("Sell", record.transform);

        Taverna taverna = Add<Taverna>("Taverna");
        shopTown.Taverna = taverna.gameObject;
        taverna.TxtGold = Label("Gold", taverna.transform);
        taverna.TxtScratch = Label("Scratch", taverna.transform);
        taverna.MenuScratch = Obj("MenuScratch", taverna.transform);
        foreach (string name in new[] { "Buy", "Pack1", "Pack2", "Pack7", "Close" }) Button(name, taverna.transform);

        ShopCar shopCar = Add<ShopCar>("ShopCar");
        input.ShopCarMenu = shopCar;
        shopCar.Car = truck;
        shopCar.UIMapMenu = input.UIMapMenu;
        shopCar.CarWorkshop = Add<CarLook>("CarLook", shopCar.transform);
        Parts(shopCar.CarWorkshop.transform);
        shopCar.txtStatsMoney = Label("Money", shopCar.transform);
        shopCar.txtStatsCapacity = Label("Capacity", shopCar.transform);
        shopCar.txtStatsSpeed = Label("Speed", shopCar.transform);
        shopCar.txtStatsArmor = Label("Armor", shopCar.transform);
        shopCar.SprArmor = Add<UI2DSprite>("ArmorBar", shopCar.transform);
        shopCar.SprSpeed = Add<UI2DSprite>("SpeedBar", shopCar.transform);
        // Each Upgrade call returns the button's price label, and that label is stored in the
        // matching txt field.
        shopCar.txtBody = Upgrade("Body", shopCar.transform);
        shopCar.txtEngine = Upgrade("Engine", shopCar.transform);
        shopCar.txtWheels = Upgrade("Wheels", shopCar.transform);
        shopCar.txtCabine = Upgrade("Cabine", shopCar.transform);
        shopCar.txtTrunk = Upgrade("Trunk", shopCar.transform);
        shopCar.txtFuel = Upgrade("Fuel", shopCar.transform);
        Button("Close", shopCar.transform);

        ShopMoney shopMoney = Add<ShopMoney>("ShopMoney");
        input.ShopMoney = shopMoney;
        shopMoney.UIMapMenu = input.UIMapMenu;
        shopMoney.TxtGold = Label("Gold", shopMoney.transform);
        foreach (string name in new[] { "Basic", "Premium", "Extra", "Close" }) Button(name, shopMoney.transform);

        // Workshop and Bank are registered with targets, so Host's click sends their handler names
        // to shopCar and shopMoney rather than up UIMap's parents. Close has no target.
        Button("Workshop", input.UIMapMenu.transform, shopCar);
        Button("Bank", input.UIMapMenu.transform, shopMoney);
        Button("Close", input.UIMapMenu.transform);
        // All four panels are built while active and are hidden only after every field is wired.
        shopTown.gameObject.SetActive(false);
        taverna.gameObject.SetActive(false);
        shopCar.gameObject.SetActive(false);
        shopMoney.gameObject.SetActive(false);

        // The Fps label is a root object that carries the FpsCounter.
        Label("Fps", null).gameObject.AddComponent<FpsCounter>();
    }

    /// <summary>A CarLook's part anchors with their level children.</summary>
    static void Parts(Transform look)
    {
        // Each row gives an anchor name, a child name prefix and a child count. Body gets body01
        // to body06 and Trunk gets trunk01 to trunk05, in level order.
        string[][] parts = {
            new[] { "Body", "body", "6" }, new[] { "Cabine", "cabin", "6" }, new[] { "Engine", "engine", "6" },
            new[] { "Wheels", "wheel", "6" }, new[] { "Trunk", "trunk", "5" }, new[] { "Fuel", "fuel", "5" } };
        foreach (string[] part in parts)
            Children(Obj(part[0], look).transform, Enumerable.Range(1, int.Parse(part[2])).Select(i => part[1] + "0" + i).ToArray());
    }

    /// <summary>A workshop part button: a StarBtn with five stars (each with its lit child) and the price label.</summary>
    static UILabel Upgrade(string name, Transform shop)
    {
        // Adds star1 to star5, each with a single "on" child. The Price label is created last,
        // making it the button's last child, and it is returned.
        GameObject button = Button(name, shop);
        button.AddComponent<StarBtn>();
        for (int i = 1; i <= 5; i++) Children(Obj("star" + i, button.transform).transform, "on");
        return Label("Price", button.transform);
    }
}
