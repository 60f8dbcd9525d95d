/*
 * Builds the main menu scene: the main camera, the in-app purchase flag, the shared menu object,
 * and a MenuItem object whose Menu_Objects_Manager holds four item prefabs for each of its four
 * lists. MenuObject is also used by track scenes, which pass false so that only MainMenu_GUI's
 * enabled state differs. Items makes the prefabs and sets each one's lock state. LevelFor gives
 * the level string stored on each chariot and horse.
 */
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// How many prefabs Items builds per list, so item indices run from 0 to 3.
        /// </summary>
        const int itemCount = 4;

        // MAIN_MENU: the menu object with its screens and the preview camera with the items.
        static void MainMenu()
        {
            MainCamera();
            // The store configuration of this build: in-app purchase on, so the purchase checks
            // stay in force.
            socialManager.inAppPurchase = true;
            MenuObject(true);

            var items = Obj("MenuItem", CWConstants.menuItem);
            // The preview camera starts disabled and orthographic.
            Add<Camera>(items, c => { c.enabled = false; c.orthographic = true; });
            Add<Menu_Objects_Manager>(items, m =>
            {
                m.Chariots = Items<ChariotProperties>("Chariot", (p, i) => p.levelName = LevelFor(i));
                m.Horses = Items<HorseProperties>("Horse", (p, i) => p.levelName = LevelFor(i));
                // The callback runs after Items has set the default lock state, so charioteers and
                // multiplayer chariots end up all unlocked instead of only the first.
                m.Charioteers = Items<CharioteerProperties>("Charioteer", (p, i) => p.isLocked = ItemManager.LOCKENUM.UNLOCKED);
                m.Multiplayer_chariots = Items<ChariotProperties>("MultiplayerChariot", (p, i) => p.isLocked = ItemManager.LOCKENUM.UNLOCKED);
            });
        }

        /// <summary>
        /// The menu object: MainMenu_GUI, MainMneu_GUI2, InAppPurchaseGUI, MenuLight, UnityAdsHelper
        /// and its AudioSource. In a track's scene it waits, disabled, for the after-race choices.
        /// </summary>
        internal static GameObject MenuObject(bool mainMenu)
        {
            // One click clip is shared by all three menu GUIs.
            var click = Clip("click", 0.2f);
            var menu = Obj("MainMenu", CWConstants.mainMenuTag);
            Add<AudioSource>(menu, a => a.playOnAwake = false);
            Add<MainMenu_GUI>(menu, m =>
            {
                m.enabled = mainMenu;
                m.customSkin = Skin("MenuSkin");
                m.customSkin2 = Skin("MenuSkin2");
                m.creditCustomSkin = Skin("CreditSkin");
                m.graphisCustomSkin = Skin("GraphicsOFF");
                m.graphisCustomSkin2 = Skin("GraphicsON");
                m.controlsSkin = Skin("ControlsSkin");
                m.background = Tex("MenuBackground", 1024, 768);
                m.downBar = Tex("DownBar", 2048, 256);
                m.menuBox = new Rect(0, 0, 1024, 768);
                m.storyBox = new Rect(0, 0, 1024, 768);
                m.credits = new TextAsset("Credits") { name = "Credits" };
                m.charioteerNames = new string[0];
                m.storyPictures = Texs("Story", 3);
                m.controlsPictures = Texs("Controls", 3);
                m.gameTipsPictures = Texs("GameTips", 4);
                m.videoRecordBgAndroid = Tex("VideoRecordAndroid");
                m.videoRecordBgIOS = Tex("VideoRecordIOS");
                m.click = click;
                m.noGuiStyle = new GUIStyle();
            });
            // This second menu screen starts disabled, as does the purchase screen below, so only
            // MainMenu_GUI is active in the main menu.
            Add<MainMneu_GUI2>(menu, m =>
            {
                m.enabled = false;
                m.customSkin = Skin("MenuSkin");
                m.click = click;
                m.enableInAppPurchase = true;
                m.menuBackground = Engine.Prefab("MenuBackground");
                m.LevelImages = Texs("Level", CWConstants.levelNames.Length);
                // An all-false array with one entry per level name, so that it has the same length
                // as LevelImages.
                m.timeTrialLevelUnlocking = new bool[CWConstants.levelNames.Length];
            });
            Add<InAppPurchaseGUI>(menu, m =>
            {
                m.enabled = false;
                m.customSkin = Skin("MenuSkin");
                m.click = click;
            });
            // The light is a child of the menu, starts disabled, and is handed to MenuLight, which
            // also starts disabled.
            var light = Add<Light>(Obj("MenuLight", "Untagged", menu), l => l.enabled = false);
            Add<MenuLight>(menu, m => { m.enabled = false; m.menuLight = light; });
            Add<UnityAdsHelper>(menu);
            return menu;
        }

        /// <summary>
        /// The level whose win unlocks item i, as the results compare it: the track's scene index
        /// (LevelInfo.selectedLevelidx). The first item is open from the start.
        /// </summary>
        static string LevelFor(int i)
        {
            // With i = 2, this gives HELVETIA_DAY's enum value plus 1, written as a decimal
            // string. Item 0 gets the empty string.
            return i == 0 ? "" : ((int)CWConstants.SCENE_ENUM.HELVETIA_DAY + i - 1).ToString();
        }

        static GameObject[] Items<T>(string name, System.Action<T, int> set) where T : ItemManager
        {
            var items = new GameObject[itemCount];
            for (int i = 0; i < itemCount; i++)
            {
                // This copies the loop variable, so the prefab callback sees its own index even if
                // it runs after the loop has finished.
                int index = i;
                // Prefabs are named with a 1-based suffix: Chariot1 to Chariot4.
                items[i] = Engine.Prefab(name + (i + 1), g => Add<T>(g, p =>
                {
                    p.nameOfTheItem = g.name;
                    p.isLocked = index == 0 ? ItemManager.LOCKENUM.UNLOCKED : ItemManager.LOCKENUM.LOCKED;
                    // This runs after the default lock is set, so the caller's callback can
                    // override it.
                    set?.Invoke(p, index);
                }));
            }
            return items;
        }
    }
}
