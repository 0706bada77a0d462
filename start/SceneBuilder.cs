// The start's builders: for each scene name the code loads, the objects and components that scene's
// code uses, with the lists and prefabs it indexes. Fields left null get blank objects from the
// engine stand-in.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace GameStart
{
    public static class SceneBuilder
    {
        public static void Register()
        {
            Engine.RegisterScene("OptionLogin", OptionLogin);
            Engine.RegisterScene("HomeOptionScene", HomeOptionScene);
            Engine.RegisterScene("ConnectRoom", () => Show(Make<ConnectRoom>("ConnectRoom")));
        }

        /// <summary>An inactive object (so Awake waits for its fields) under the parent.</summary>
        static GameObject Make(string name, GameObject parent = null)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            return go;
        }

        static T Make<T>(string name, GameObject parent = null) where T : Component
        {
            return Make(name, parent).AddComponent<T>();
        }

        static T Show<T>(T component) where T : Component
        {
            component.gameObject.SetActive(true);
            return component;
        }

        /// <summary>LoadingController, SoundManager and the SmartFox connection, once for the run.</summary>
        static void Persistent()
        {
            if (Engine.Objects().Any(o => o.name == "Persistent")) return;
            GameObject persistent = Make("Persistent");
            persistent.AddComponent<LoadingController>();
            persistent.AddComponent<SoundManager>();
            persistent.AddComponent<SmartFoxConnection>();
            Object.DontDestroyOnLoad(persistent);
            persistent.SetActive(true);
        }

        static void OptionLogin()
        {
            Persistent();
            var login = Make<LoginOptionController>("OptionLogin");
            login.boxFail = Make("boxFail", login.gameObject);
            login.boxRegiter = Make("boxRegiter", login.gameObject);
            login.prefabSFSResponse = Make("boxQuit", login.gameObject);
            Make<InputField>("inputName", login.boxRegiter);
            Show(login);
        }

        static void HomeOptionScene()
        {
            var all = Make<AllSceneController>("AllScene");
            all.scenes = new List<GameObject>();
            var home = Make<HomeSceneController>("Home", all.gameObject);
            all.scenes.Add(home.gameObject);
            foreach (string panel in new[] { "Friend", "Event", "Rank", "Profile", "Other", "Shopping" })
                all.scenes.Add(Make(panel, all.gameObject));
            all.scenes[6].AddComponent<ShopingSceneController>();
            home.objFirstLogin = Make("objFirstLogin", home.gameObject);
            home.objEventQuaviNix = Make("objEventQuaviNix", home.gameObject);
            home.objEventQuaviNixCTV = Make("objEventQuaviNixCTV", home.gameObject);
            home.textMailUnread = Show(Make<Text>("textMailUnread", Make("mailBadge", home.gameObject)));
            home.eventDayOfWeek = Make<EventDayOfWeek>("EventDayOfWeek", home.gameObject);
            home.eventSpinner = Make<EventSpinner>("EventSpinner", home.gameObject);
            home.eventThreeCard = Make<EventCaoBai>("EventCaoBai", home.gameObject);
            home.eventThreeCard.imgCards = Enumerable.Range(0, 3).Select(i => Show(Make<Image>("card" + i, home.eventThreeCard.gameObject))).ToArray();
            Make("failNotice", home.eventSpinner.gameObject);
            Make("failNotice", home.eventThreeCard.gameObject);
            home.listToggleSetting = new[] { "Sound", "Music", "Vibrate" }.Select(n => Show(Make<Toggle>(n, home.gameObject))).ToArray();
            foreach (Toggle toggle in home.listToggleSetting)
                toggle.spriteState = new SpriteState { highlightedSprite = new Sprite { name = "on" }, pressedSprite = new Sprite { name = "off" } };
            var freeCoin = Make<FreeBcoin>("FreeBcoin", home.gameObject);
            freeCoin.boxFail = Make("boxFail", freeCoin.gameObject);
            freeCoin.boxSuccess = Engine.MakeAsset(Make<BoxSuccesCTV>("BoxSuccesCTV").gameObject);
            freeCoin.boxSuccess.SetActive(true);
            Show(home);
            Show(all);
        }
    }
}
