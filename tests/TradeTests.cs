/*
 * Drives the "Trade" scene through GameTest helpers, using scripts whose lines are commands
 * ("click path method", "touch x y", "drag dx dy", "frames n"), and checks the results on scene
 * objects and SaveSingleton. Play loads the scene and runs a script, Type runs more commands in
 * the same session, and Restart is followed by checks that saved money, cargo, parts and scratch
 * counts are still there. Tests that read random stock or steal chances seed Random first so their
 * numbers repeat.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TradeTests : GameTest
{
    /// <summary>The map past its menu, with Hilltop's shop open: the town lies under screen point (640, 300).</summary>
    const string ToHilltop = "click MainMenu/Play PlayGame\ntouch 640 300\nframes 2";

    [Fact]
    public void TheCameraPansOnlyWithNoMenuUpAndStaysInsideItsBorders()
    {
        // The menu is still up, so neither the drag nor the touch on Hilltop has any effect.
        Play("Trade", "drag 100 0\ntouch 640 300\nframes 3");
        Transform cam = Find("MainCamera").transform;
        Assert.Equal(0f, cam.position.x);
        Assert.False(Get<ShopTown>("ShopTown").IsOpen);
        // Clicking Play dismisses the menu, and a rightward drag then moves the camera to negative
        // x.
        Type("click MainMenu/Play PlayGame\ndrag 100 0\nframes 1");
        Assert.True(cam.position.x < 0);
        Type("drag -100000 0\nframes 1");
        // A huge leftward drag clamps x at 30 - 7 * 1280 / 720 ≈ 17.556.
        Assert.Equal(30 - 7 * 1280 / 720f, cam.position.x, 3);
        // Alternating huge drags show the clamp holds each time, ending at the opposite border, ≈
        // -17.556.
        Type("drag 100000 0\nframes 1\ndrag -100000 0\nframes 1\ndrag 100000 0\nframes 1");
        Assert.Equal(-30 + 7 * 1280 / 720f, cam.position.x, 3);
    }

    [Fact]
    public void ATouchedTownOpensItsShopWhereBuyingAndSellingMoveMoneyAndCargo()
    {
        // The fixed seed makes Hilltop's generated stock the same on every run.
        Random.InitState(2);
        Play("Trade", ToHilltop);
        TownBeh town = Get<TownBeh>("Hilltop");
        Assert.Equal("Hilltop", Get<UILabel>("ShopTown/TownName").text);
        Assert.Equal(22, Find("ShopTown/Grid").transform.childCount);
        // Row i shows GoodType i + 1, so this finds the first row whose good the town has in
        // stock.
        int row = Enumerable.Range(0, 22).First(i => town.GoodsArr.Any(g => g.Type == (Item.GoodType)(i + 1) && g.Amount > 0));
        Item stock = town.GoodsArr.First(g => g.Type == (Item.GoodType)(row + 1));
        int inTown = stock.Amount, price = int.Parse(Get<ItemRecord>("ShopTown/Grid/#" + row).TxtBuyPrice.text);
        string record = "ShopTown/Grid/#" + row + "/";

        // With no money and no cargo, neither the buy nor the sell click changes money or stock.
        Type("click " + record + "Buy Buy\nclick " + record + "Sell Sell");
        Assert.Equal(0, SaveSingleton.Instance.money);
        Assert.Equal(inTown, stock.Amount);
        SaveSingleton.Instance.money = 1000;
        Type("click " + record + "Buy Buy");
        // One buy takes the listed price and moves one unit from town stock to the truck.
        Assert.Equal(1000 - price, SaveSingleton.Instance.money);
        Assert.Equal(inTown - 1, stock.Amount);
        Assert.Equal("1", Get<ItemRecord>("ShopTown/Grid/#" + row).TxtCarAmount.text);
        Restart();
        Assert.Equal(1000 - price, SaveSingleton.Instance.money);
        // carItem holds one '|'-separated count per shop row, in the same row order.
        Assert.Equal("1", SaveSingleton.Instance.carItem.Split('|')[row]);

        Play("Trade", ToHilltop);
        int sell = int.Parse(Get<ItemRecord>(record.TrimEnd('/')).TxtSellPrice.text);
        Type("click " + record + "Sell Sell");
        Assert.Equal(1000 - price + sell, SaveSingleton.Instance.money);
        town = Get<TownBeh>("Hilltop");
        // A copied snapshot of the stock, used to show that reopening the shop later leaves it
        // unchanged.
        Item[] goods = town.GoodsArr.ToArray();
        Type("click ShopTown/Close Close");
        Assert.True(Shown("UIMap") && !Shown("ShopTown"));
        // Once the shop is closed, UIMap stays up and blocks touches on the town until it is
        // closed too.
        Type("touch 640 300\nframes 2");
        Assert.False(Shown("ShopTown"));
        Type("click UIMap/Close Close\ntouch 640 300\nframes 2");
        Assert.True(Shown("ShopTown"));
        Assert.Equal(goods, town.GoodsArr);
    }

    [Fact]
    public void TheWorkshopRaisesAPartForItsPriceUntilMax()
    {
        Play("Trade");
        SaveSingleton.Instance.money = 1000;
        // Opens the workshop from the map after closing Hilltop's shop.
        Type(ToHilltop + "\nclick ShopTown/Close Close\nclick UIMap/Workshop Open\nframes 1");
        CarBeh truck = Get<CarBeh>("Truck");
        float armour = Get<UI2DSprite>("ShopCar/ArmorBar").fillAmount;
        Assert.Equal("100", Get<UILabel>("ShopCar/Body/Price").text);
        Type("click ShopCar/Body PartBody");
        Assert.Equal(P.PART.BODY_2, truck.PartBody);
        Assert.Equal(900, SaveSingleton.Instance.money);
        // The first body upgrade costs 100, and the next one is priced at 200.
        Assert.Equal("200", Get<UILabel>("ShopCar/Body/Price").text);
        Assert.True(Shown("ShopCar/Body/star1/on") && !Shown("ShopCar/Body/star2/on"));
        Assert.True(Get<UI2DSprite>("ShopCar/ArmorBar").fillAmount > armour);
        Assert.True(Shown("Truck/Body/body02") && Shown("ShopCar/CarLook/Body/body02") && !Shown("Truck/Body/body01"));

        // Four fuel upgrades cost 500 in total and reach the top level, so the fifth click charges
        // nothing: money ends at 1000 - 100 - 500 = 400.
        Type("click ShopCar/Fuel PartTunk\nclick ShopCar/Fuel PartTunk\nclick ShopCar/Fuel PartTunk\nclick ShopCar/Fuel PartTunk");
        Assert.Equal("Max", Get<UILabel>("ShopCar/Fuel/Price").text);
        Type("click ShopCar/Fuel PartTunk");
        Assert.Equal(P.PART.FUEL_5, truck.PartFuel);
        Assert.Equal(400, SaveSingleton.Instance.money);
        Restart();
        // carPart is '|'-separated, and its first entry is the body part.
        Assert.Equal((int)P.PART.BODY_2, int.Parse(SaveSingleton.Instance.carPart.Split('|')[0]));
    }

    [Fact]
    public void MoneyPacksAndTheTavernasScratchCards()
    {
        Play("Trade");
        SaveSingleton.Instance.money = 1500;
        Type(ToHilltop + "\nclick ShopTown/Taverna ClickTaverna\nframes 1");
        // Two buy clicks leave 500 gold and one scratch card.
        Type("click Taverna/Buy ClickBuy\nclick Taverna/Buy ClickBuy");
        Assert.Equal("500", Get<UILabel>("Taverna/Gold").text);
        Assert.Equal("1", Get<UILabel>("Taverna/Scratch").text);
        // Packs 1, 2 and 7 add their numbers of cards (1 + 2 + 7 = 10) without touching money,
        // giving 11.
        Type("click Taverna/Pack1 Click1Scratch\nclick Taverna/Pack2 Click2Scratch\nclick Taverna/Pack7 Click7Scratch");
        Assert.Equal(500, SaveSingleton.Instance.money);
        Assert.Equal("11", Get<UILabel>("Taverna/Scratch").text);
        Type("click Taverna/Close Close\nclick ShopTown/Close Close\nclick UIMap/Bank Open\nframes 1\nclick ShopMoney/Basic ClickBasic\nclick ShopMoney/Premium ClickPremium\nclick ShopMoney/Extra ClickExtra");
        // The three bank packs together raise gold from 500 to 63000.
        Assert.Equal("63000", Get<UILabel>("ShopMoney/Gold").text);
        Restart();
        Assert.Equal(63000, SaveSingleton.Instance.money);
        Assert.Equal(11, SaveSingleton.Instance.scratch);
    }

    [Fact]
    public void TruckRulesForTheftCargoAndRunEffect()
    {
        Play("Trade");
        CarBeh truck = Get<CarBeh>("Truck");
        Random.InitState(5);
        // (int)(Mathf.Lerp(0.5f, 0.04f, 1) * 100) is 3: full armour leaves 3 chances in 100.
        truck.Armor = truck.ArmorMax;
        // Three chances in 100 over 20000 tries gives about 600.
        Assert.InRange(Enumerable.Range(0, 20000).Count(_ => truck.CanBeSteal()), 500, 700);
        truck.Armor = 0;
        // At zero armour the chance is 50 in 100, about 10000 of 20000.
        Assert.InRange(Enumerable.Range(0, 20000).Count(_ => truck.CanBeSteal()), 9600, 10400);

        // An empty truck has no item to return.
        Assert.Null(truck.GetRandomItem());
        truck.LoadOn(Item.GoodType.G_FISH);
        truck.LoadOn(Item.GoodType.G_FISH);
        Item fish = truck.GetRandomItem();
        Assert.Equal(Item.GoodType.G_FISH, fish.Type);
        // Stealing 5 from a stack of 2 stops at zero rather than going negative.
        truck.Steal(fish, 5);
        Assert.Equal(0, fish.Amount);

        // With the truck flipped on x, the smoke is expected to turn to a y angle of 90.
        truck.transform.localScale = new Vector3(-1, 1, 1);
        truck.EnableRunEffect(true);
        ParticleSystem smoke = Get<ParticleSystem>("Truck/Particles/Smoke");
        Assert.True(smoke.isPlaying && Shown("Truck/BtnSkip") && Shown("Truck/Bg"));
        Assert.Equal(90f, smoke.transform.eulerAngles.y);
        truck.EnableRunEffect(false);
        Assert.False(Shown("Truck/Particles") || Shown("Truck/Bg"));
    }

    [Fact]
    public void APartOnTheTruckShowsOnCarAndAnotherBuy()
    {
        Play("Trade");
        CarBeh truck = Get<CarBeh>("Truck");
        // Builds the hierarchy CarPart reads: Btn with a UIButton and a Label child, next to an
        // ItemSprite.
        GameObject part = new GameObject("Part");
        GameObject btn = new GameObject("Btn");
        btn.transform.SetParent(part.transform);
        btn.AddComponent<UIButton>();
        new GameObject("Label").AddComponent<UILabel>().transform.SetParent(btn.transform);
        new GameObject("ItemSprite").AddComponent<UI2DSprite>().transform.SetParent(part.transform);
        CarPart fitted = part.AddComponent<CarPart>();
        // FUEL_1 is the fuel part on a fresh truck, so this record shows "OnCar" with a disabled
        // button, and its sprite takes its width from the given size.
        fitted.Init(truck, P.PART.FUEL_1, 50, "fuel01", new Vector2(40, 30));
        Assert.Equal("OnCar", btn.GetComponentsInChildren<UILabel>()[0].text);
        Assert.False(btn.GetComponent<UIButton>().isEnabled);
        Assert.Equal(40, part.transform.Find("ItemSprite").GetComponent<UI2DSprite>().width);
        // A second CarPart on the same object rewrites the shared label, and a part not on the
        // truck offers "Buy".
        part.AddComponent<CarPart>().Init(truck, P.PART.FUEL_2, 100, "fuel02", new Vector2(40, 30));
        Assert.Equal("Buy", btn.GetComponentsInChildren<UILabel>()[0].text);
    }

    [Fact]
    public void FpsLabelSortingLayerAndParticleOrder()
    {
        Play("Trade", "frames 40");
        // After 40 frames the FPS label should read close to 60.
        Assert.InRange(int.Parse(Get<UILabel>("Fps").text), 58, 62);
        Get<CarBeh>("Truck").EnableRunEffect(true);
        Renderer bg = Get<Renderer>("Truck/Bg");
        Assert.Equal("Background", bg.sortingLayerName);
        Assert.Equal(1, bg.sortingLayerID);
        SetOrderInParticle order = Get<SetOrderInParticle>("Truck/Particles/Smoke");
        Get<Renderer>("Truck/Particles/Smoke").sortingOrder = 9;
        // With reset set, the next frame puts the smoke back to order 5 and clears the flag.
        order.reset = true;
        Type("frames 1");
        Assert.Equal(5, Get<Renderer>("Truck/Particles/Smoke").sortingOrder);
        Assert.False(order.reset);
    }
}
