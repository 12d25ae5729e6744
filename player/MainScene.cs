/*
 * Builds the Main scene in code. It first creates ScriptableObject assets from JSON files in a
 * Data folder next to the program. It then reads Managers.json into the shared managers field and
 * makes the scene's GameObjects and components one after another. Apply overlays inspector values
 * from that file onto a component, and the rest of Build wires child objects, prefabs and empty
 * sprite slots by hand. The order of steps matters: assets must exist before Asset looks them up,
 * managers must be parsed before the first Apply, and a manager must be applied before later code
 * reads its arrays (FDs, ItemsData, GemsCosts, ObjectsKeys).
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;

namespace EvnoTra.Player
{
    /// <summary>
    /// What the Main scene file holds: the objects in order (GameManager first, GameUpdateManager
    /// last), their components, inspector values, prefabs and the assets from Data. UI and art
    /// fields left unset here get blank children from the engine.
    /// </summary>
    public static class MainScene
    {
        /// <summary>
        /// Root of Managers.json, set once in Build. Apply and the ad bar and upgrade row loops
        /// read it.
        /// </summary>
        private static JsonElement managers;

        public static void Build()
        {
            LoadAssets<MainGameData>("MainGameData.json");
            LoadAssets<ItemData>("Items.json");
            LoadAssets<RewardData>("Rewards.json");
            LoadAssets<StatData>("Stats.json");
            LoadAssets<TutorialStep>("Tutorial.json");
            LoadAssets<UpgradesData>("Upgrades.json");
            // One FallingIcon prefab is made here and passed to every IconsBurster that Burster
            // creates later, so all bursters share it.
            FallingIcon fallingIcon = Prefab<FallingIcon>("FallingIcon");
            fallingIcon.UseText = fallingIcon.UseImage = true;
            fallingIcon.FullColor = Color.white;
            // The quest animation prefab gets the same three-frame setup as the chest animations
            // through Animator.
            Animator(Prefab<SpriteAnimator>("QuestAnimation"));
            LoadAssets<QuestData>("Quests.json");
            LoadAssets<FactoryData>("Factories.json");
            // Must be parsed before the first Apply below, because Apply looks component values up
            // in this element.
            managers = JsonDocument.Parse(File.ReadAllText(DataPath("Managers.json"))).RootElement;

            // AdBarsCount is the length of the same AdBars array that makes one WatchAdBar per
            // entry further down. GameManager.Awake sizes RewardTimers from AdBarsCount, so the
            // timers and the bars line up by index.
            Apply(Make<GameManager>("GameManager")).AdBarsCount = managers.GetProperty("AdBars").GetArrayLength();
            Apply(Make<StatsManager>("StatsManager"));
            Apply(Make<TutorialDataManager>("TutorialDataManager"));
            // The returned manager is kept so the factory row loop can read factories.FDs after
            // Apply has filled it.
            FactoriesManager factories = Apply(Make<FactoriesManager>("FactoriesManager"));
            Apply(Make<WorkManager>("WorkManager"));
            Apply(Make<QuestDataManager>("QuestDataManager"));
            // Kept so the items panel can size its texts and buttons from ItemsData.
            ItemsManager itemsManager = Apply(Make<ItemsManager>("ItemsManager"));
            Apply(Make<UpgradesManager>("UpgradesManager"));
            Make<AudioManager>("AudioManager");
            // The ad unit id is set here directly and is not read from Managers.json.
            Make<AdsDisplyManager>("AdsDisplyManager").AdUnitId = "rewarded-video";
            Make<PopUpAnimator>("PopUpAnimator");
            Apply(Make<UIProgressManager>("UIProgressManager"));

            ShopChest shopChest = Apply(Make<ShopChest>("ShopChest"));
            // The chest rewards popup starts hidden. The reward UI and the three chest animators
            // are made inside it.
            shopChest.ChestRewardsPopup = Child("ChestRewardsPopup", shopChest.gameObject, false);
            shopChest.RewardUI = Make<UIShopChestReward>("ChestReward", shopChest.ChestRewardsPopup, false);
            shopChest.ChestAnimations = Enumerable.Range(0, 3).Select(i => Animator(Make<SpriteAnimator>("ChestAnimation" + i, shopChest.ChestRewardsPopup, false))).ToArray();

            // With a null parent, Child makes the reward UI a root object, and it starts inactive.
            Make<RewardManager>("RewardManager").RewardUI = Make<UIReward>("Reward", null, false);
            Make<AchivementUIManager>("AchivementUIManager").AchivementUI = Make<UIAchivement>("Achivement", null, false);
            UIFactoryCompletedInfo completedInfo = Make<UIFactoryCompletedInfo>("UIFactoryCompletedInfo");
            completedInfo.FactoryCompletedPanel = Child("FactoryCompletedPanel", completedInfo.gameObject, false);
            completedInfo.FactoryImage = Make<Image>("FactoryImage", completedInfo.FactoryCompletedPanel);
            completedInfo.FactoriesLeft = Make<Text>("FactoriesLeft", completedInfo.FactoryCompletedPanel);
            Make<UIInfoPanel>("UIInfoPanel", null, false);

            UIManager uiManager = Make<UIManager>("UIManager");
            uiManager.IdleProfits = Make<UIIdleProfits>("IdleProfits", uiManager.gameObject, false);
            // Each AdBars entry becomes one WatchAdBar named AdBar0, AdBar1 and so on. The entry's
            // JSON overwrites the bar's fields first, and AdIndex is set afterwards so that the
            // JSON cannot change the index.
            uiManager.AdBars = managers.GetProperty("AdBars").EnumerateArray().Select((values, i) =>
            {
                WatchAdBar bar = Make<WatchAdBar>("AdBar" + i, uiManager.gameObject);
                JsonUtility.FromJsonOverwrite(values.GetRawText(), bar);
                bar.AdIndex = i;
                return bar;
            }).ToArray();
            Image progress = Make<Image>("ProgressElement", uiManager.gameObject);
            // UIProgressElement sits on the same object as the Image and gets five empty sprite
            // slots.
            progress.gameObject.AddComponent<UIProgressElement>().ProgressImages = new Sprite[5];

            UIFactoriesManager factoriesUI = Make<UIFactoriesManager>("UIFactoriesManager");
            factoriesUI.CurrencyBurster = Burster("CurrencyBurster", factoriesUI.gameObject, fallingIcon);
            string[] multiplierUpgrades = managers.GetProperty("MultiplierUpgrades").EnumerateArray().Select(e => e.GetString()).ToArray();
            // Integer division: each row takes three upgrade names, and leftover names make no
            // row. For example, 7 names give 2 rows, and the seventh name is unused.
            int rows = multiplierUpgrades.Length / 3;
            factoriesUI.UIFactories = new UIFactory[rows];
            factoriesUI.UIUpgrades = new UIUpgrade[rows];
            for (int i = 0; i < rows; i++)
            {
                // factories.FDs must have at least as many entries as there are rows. The
                // connected factory data is shared by the factory row and the upgrade row of the
                // same index.
                FactoryData shopData = factories.FDs[i].ConnectedFactory;
                factoriesUI.UIFactories[i] = Make<UIFactory>("FactoryRow" + i, factoriesUI.gameObject);
                factoriesUI.UIFactories[i].gameObject.AddComponent<CanvasGroup>();
                factoriesUI.UIFactories[i].FD = shopData;
                factoriesUI.UIUpgrades[i] = Make<UIUpgrade>("UpgradeRow" + i, factoriesUI.gameObject);
                factoriesUI.UIUpgrades[i].FD = shopData;
                // Row i takes names 3i to 3i+2, for example 3, 4 and 5 for row 1, and each name is
                // resolved to an UpgradesData asset loaded earlier.
                factoriesUI.UIUpgrades[i].Upgrades = multiplierUpgrades.Skip(i * 3).Take(3).Select(Asset<UpgradesData>).ToArray();
            }

            UISwipablesManager swipables = Make<UISwipablesManager>("UISwipablesManager");
            swipables.FactoryUpgradeUI = Make<UIFactoryUpgrade>("FactoryUpgrade", swipables.gameObject, false);
            // The stadium card is a prefab. Its bursters are visible, while its building panel
            // starts hidden.
            UISwipableFactory card = swipables.FactoryUIPrefab = Prefab<UISwipableFactory>("StadiumCard");
            card.MainBurster = Burster("MainBurster", card.gameObject, fallingIcon);
            card.ShopBurster = Burster("ShopBurster", card.gameObject, fallingIcon);
            card.BuildingPanel = Child("BuildingPanel", card.gameObject, false);
            card.BuildingBar = Make<Image>("BuildingBar", card.BuildingPanel);
            card.BuildingTime = Make<Text>("BuildingTime", card.BuildingPanel);
            card.RewardedVideo = Make<SimpleRewardedVideo>("RewardedVideo", card.BuildingPanel);
            // The speed-up timer text is placed under the rewarded video object, not directly
            // under the building panel.
            card.SppedUpTimer = Make<Text>("SppedUpTimer", card.RewardedVideo.gameObject);
            card.FinishWithGemsButton = Make<Button>("FinishWithGemsButton", card.BuildingPanel);
            card.GemsCostToFinish = Make<Text>("GemsCostToFinish", card.FinishWithGemsButton.gameObject);
            UILockedFactory locked = swipables.LockedWorkPrefab = Prefab<UILockedFactory>("LockedStadium");
            locked.LockedPanel = Child("LockedPanel", locked.gameObject, true);
            locked.BuildButton = Make<Button>("BuildButton", locked.LockedPanel);
            locked.FactoryName = Make<Text>("FactoryName", locked.LockedPanel);
            locked.FactoryEarningsRate = Make<Text>("FactoryEarningsRate", locked.LockedPanel);
            locked.FactoryCost = Make<Text>("FactoryCost", locked.LockedPanel);
            // Twelve empty sprite slots for the city backgrounds.
            swipables.CityBackgrounds = new Sprite[12];

            UIQuest questUI = Make<UIQuest>("QuestGame", null, false);
            questUI.ButtonsPanel = Child("ButtonsPanel", questUI.gameObject, true);
            // Child names are literally "Buttons[0]" to "Buttons[3]". They are unique among
            // siblings, so Program.Path prints them unchanged and Program.Find matches them by
            // path.
            questUI.Buttons = Enumerable.Range(0, 4).Select(i => Make<Button>("Buttons[" + i + "]", questUI.ButtonsPanel)).ToArray();
            questUI.ButtonImages = new Sprite[2];
            questUI.QuestResultPanel = Child("QuestResultPanel", questUI.gameObject, false);
            questUI.QuestResultBars = Enumerable.Range(0, 5).Select(i => Make<UIQuestResultBar>("QuestResultBar" + i, questUI.QuestResultPanel)).ToArray();
            // QuestManager and UIQuest reference each other both ways, and the manager's quest
            // panel is the quest UI's own object.
            QuestManager questManager = Make<QuestManager>("QuestManager");
            questManager.QuestUI = questUI;
            questManager.QuestPanel = questUI.gameObject;
            questUI.Manager = questManager;

            UIQuestPanel questPanel = Make<UIQuestPanel>("QuestPanel", null, false);
            questPanel.UIPanelType = PanelType.Quest;
            UIQuestListItem row = questPanel.ItemPrefab = Prefab<UIQuestListItem>("QuestRow");
            // Five hidden panels, each with its own child named MaxSkillsValue. Because they have
            // different parents, Path adds no index to those children.
            row.MaxSkillsPanels = Enumerable.Range(0, 5).Select(i => Child("MaxSkillsPanels[" + i + "]", row.gameObject, false)).ToArray();
            row.MaxSkillsValues = row.MaxSkillsPanels.Select(panel => Make<Text>("MaxSkillsValue", panel)).ToArray();
            row.UnlockPanel = Child("UnlockPanel", row.gameObject, true);
            row.UnlockQuestButton = Make<Button>("UnlockQuestButton", row.UnlockPanel);
            row.StartPanel = Child("StartPanel", row.gameObject, true);
            row.StartQuestButton = Make<Button>("StartQuestButton", row.StartPanel);
            row.StartButtonText = Make<Text>("StartButtonText", row.StartPanel);
            questPanel.SkillValuesBars = new Image[5];
            questPanel.SkillLvlsTexts = new Text[5];
            questPanel.SkillProgressTexts = new Text[5];

            UIWorksManager worksPanel = Make<UIWorksManager>("WorkPanel", null, false);
            worksPanel.UIPanelType = PanelType.Work;
            // A GameObject always has a Transform, so Prefab returns the existing one here instead
            // of adding a component.
            worksPanel.WorkAnimations = Enumerable.Range(0, 5).Select(i => Prefab<Transform>("WorkAnimation" + i).gameObject).ToArray();
            worksPanel.ClothPrefab = Enumerable.Range(0, 5).Select(i => Prefab<Transform>("Cloth" + i).gameObject).ToArray();
            worksPanel.WorkClothes = new Sprite[5];
            worksPanel.WorkPrefab = Prefab<UIWork>("Work");
            worksPanel.WorkPrefab.StartWorkingButton = Make<Button>("StartWorkingButton", worksPanel.WorkPrefab.gameObject).gameObject;
            // The start button begins visible and the stop button hidden.
            worksPanel.WorkPrefab.StopWorkingButton = Make<Button>("StopWorkingButton", worksPanel.WorkPrefab.gameObject, false).gameObject;
            UILockedWork lockedWork = worksPanel.LockedWorkPrefab = Prefab<UILockedWork>("LockedWork");
            lockedWork.LockedPanel = Child("LockedPanel", lockedWork.gameObject, true);
            lockedWork.UnlockButton = Make<Button>("UnlockButton", lockedWork.LockedPanel);
            lockedWork.JobTitle = Make<Text>("JobTitle", lockedWork.LockedPanel);
            lockedWork.LVLRequirement = Make<Text>("LVLRequirement", lockedWork.LockedPanel);

            ItemsPanelUI itemsPanel = Make<ItemsPanelUI>("ItemsPanel", null, false);
            itemsPanel.UIPanelType = PanelType.Items;
            itemsPanel.ItemBurster = Burster("ItemBurster", itemsPanel.gameObject, fallingIcon);
            itemsPanel.ItemsAmountTexts = new Text[itemsManager.ItemsData.Length];
            itemsPanel.UseButtons = new Button[itemsManager.ItemsData.Length];
            // Each item gets an amount text named after its asset and a use button named "Use"
            // plus that name, at the same index as in ItemsData.
            for (int i = 0; i < itemsManager.ItemsData.Length; i++)
            {
                itemsPanel.ItemsAmountTexts[i] = Make<Text>(itemsManager.ItemsData[i].name, itemsPanel.gameObject);
                itemsPanel.UseButtons[i] = Make<Button>("Use" + itemsManager.ItemsData[i].name, itemsPanel.gameObject);
            }

            // Applied first so that GemsCosts holds its configured length before the text slots
            // are sized from it.
            UIShop shop = Apply(Make<UIShop>("ShopPanel", null, false));
            shop.UIPanelType = PanelType.Shop;
            shop.GemsCostsTexts = new Text[shop.GemsCosts.Length];

            UIUpgradesPanel upgradesPanel = Make<UIUpgradesPanel>("UpgradesPanel", null, false);
            upgradesPanel.UIPanelType = PanelType.Upgrades;
            UIUpgradeTab tab = upgradesPanel.UpgradeTab = Prefab<UIUpgradeTab>("UpgradeTab");
            tab.UpgradeBox = Child("UpgradeBox", tab.gameObject, true);
            tab.UpgradeCost = Make<Text>("UpgradeCost", tab.UpgradeBox);
            tab.BuyButton = Make<Button>("BuyButton", tab.UpgradeBox);

            // The five panel objects are handed over in this fixed order: quest, work, items,
            // shop, upgrades.
            Make<UIPanelsManager>("UIPanelsManager").Panels = new[] { questPanel.gameObject, worksPanel.gameObject, itemsPanel.gameObject, shop.gameObject, upgradesPanel.gameObject };

            // ObjectsKeys and TutorialSteps are read right after Apply, so they must be filled by
            // then.
            TutorialManager tutorial = Apply(Make<TutorialManager>("TutorialManager"));
            tutorial.DescriptionPanel = Child("DescriptionPanel", tutorial.gameObject, false);
            tutorial.Description = Make<Text>("Description", tutorial.DescriptionPanel);
            // Each key makes an Image named "Tutorial" plus the key. It starts active unless the
            // first step with that key has ShowOnce set, so a ShowOnce step's object begins
            // hidden. First throws if no step uses the key.
            tutorial.Objects = tutorial.ObjectsKeys.Select(key => Make<Image>("Tutorial" + key, tutorial.gameObject,
                !tutorial.TutorialSteps.First(step => step.ActivatedObjectKey == key).ShowOnce).gameObject).ToArray();

            UIOptionsPanel options = Make<UIOptionsPanel>("UIOptionsPanel");
            options.AudioSlider = Make<Slider>("AudioSlider", options.gameObject);
            // Starts at full volume, the same as the default of GameManager.AudioVolume.
            options.AudioSlider.value = 1;
            options.ToggleON = Make<Image>("ToggleON", options.gameObject).gameObject;

            BackgroundAnimator background = Make<BackgroundAnimator>("BackgroundAnimator");
            background.AnimationSpeed = 10;
            // Three background children, of which only the first starts active.
            background.AnimationImages = Enumerable.Range(0, 3).Select(i => Child("Background" + i, background.gameObject, i == 0)).ToArray();

            Make<Swipe>("Swipe");
            Make<SwipeManager>("SwipeManager");
            Make<GameUpdateManager>("GameUpdateManager");
        }

        private static string DataPath(string file)
        {
            // Data files are looked up in a Data folder under the program's base directory, not
            // under the working directory.
            return Path.Combine(AppContext.BaseDirectory, "Data", file);
        }

        /// <summary>Makes every asset of the file first, so that references inside it can point forward.</summary>
        private static void LoadAssets<T>(string file) where T : ScriptableObject, new()
        {
            // The file must have an "Assets" array, and every element needs a "name" string.
            JsonElement[] elements = JsonDocument.Parse(File.ReadAllText(DataPath(file))).RootElement.GetProperty("Assets").EnumerateArray().ToArray();
            // Every asset of the file is created and named before any fields are filled, and
            // made[i] stays paired with elements[i].
            T[] made = elements.Select(e => new T { name = e.GetProperty("name").GetString() }).ToArray();
            for (int i = 0; i < made.Length; i++)
                JsonUtility.FromJsonOverwrite(elements[i].GetRawText(), made[i]);
        }

        private static T Asset<T>(string name) where T : UnityEngine.Object
        {
            // Looks the asset up by name and type through Engine, then casts it to T.
            return (T)Engine.FindAsset(name, typeof(T));
        }

        private static T Apply<T>(T component) where T : Component
        {
            // Looks values up by the component's type name, not by its object name. A type with no
            // entry keeps its default field values.
            if (managers.TryGetProperty(typeof(T).Name, out JsonElement values))
                JsonUtility.FromJsonOverwrite(values.GetRawText(), component);
            return component;
        }

        private static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
        {
            // Creates the object with Child, then adds the component to it, so the component's
            // object gets the given name, parent and active state.
            return Child(name, parent, active).AddComponent<T>();
        }

        private static GameObject Child(string name, GameObject parent, bool active)
        {
            GameObject go = new GameObject(name);
            // A null parent leaves the object at the root of the scene.
            go.transform.SetParent(parent?.transform);
            go.SetActive(active);
            return go;
        }

        private static T Prefab<T>(string name) where T : Component, new()
        {
            GameObject go = new GameObject(name);
            // Marked as a prefab, and never given a parent.
            Engine.MarkPrefab(go);
            // Reuses a component of type T if the object already has one, which the Transform case
            // relies on.
            return go.GetComponent<T>() ?? go.AddComponent<T>();
        }

        private static IconsBurster Burster(string name, GameObject parent, FallingIcon fallingIcon)
        {
            IconsBurster burster = Make<IconsBurster>(name, parent);
            burster.fallingIcon = fallingIcon;
            // Five icons per burst, with empty arrays rather than null for the stat names and
            // sprites.
            burster.NumberOfIcons = 5;
            burster.statNames = new string[0];
            burster.sprites = new Sprite[0];
            return burster;
        }

        private static SpriteAnimator Animator(SpriteAnimator animator)
        {
            animator.AnimationSpeed = 0.2f;
            animator.CycleLoops = 1;
            // Three frame images of which only Frame0 starts visible. With speed 0.2 and one
            // cycle, the animator plays through them once.
            animator.AnimationImages = Enumerable.Range(0, 3).Select(i => Make<Image>("Frame" + i, animator.gameObject, i == 0).gameObject).ToArray();
            return animator;
        }
    }
}
