// The start's builders: for each scene name the code loads, the objects and components that scene's
// code uses, with the lists and prefabs it indexes. Fields left null get blank objects from the
// engine stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace GameStart
{
    /// <summary>
    /// Each builder creates its scene's objects inactive, fills the fields the scene's scripts
    /// read, and activates the root last. Show on a child under a still-inactive Canvas only sets
    /// that child's own flag, so every script there wakes together when the Canvas is activated,
    /// with its lists and links already in place.
    /// </summary>
    public static class SceneBuilder
    {
        /// <summary>
        /// Pairs each scene name with the builder that creates that scene's objects.
        /// </summary>
        public static void Register()
        {
            Engine.RegisterScene("OptionLogin", OptionLogin);
            Engine.RegisterScene("HomeOptionScene", HomeOptionScene);
            // ConnectRoom needs only its controller, so it is shown at once with no fields to fill
            // first.
            Engine.RegisterScene("ConnectRoom", () => Show(Make<ConnectRoom>("ConnectRoom")));
            Engine.RegisterScene("GameMauBinh", GameMauBinh);
            Engine.RegisterScene("GameTLMN", GameTLMN);
            Engine.RegisterScene("GameCao", GameCao);
            Engine.RegisterScene("GameCatte", GameCatte);
            Engine.RegisterScene("GamePhom", GamePhom);
            Engine.RegisterScene("GameXiPe", GameXiPe);
            Engine.RegisterScene("GameTaiXiu", GameTaiXiu);
        }

        /// <summary>An inactive object (so Awake waits for its fields) under the parent.</summary>
        static GameObject Make(string name, GameObject parent = null)
        {
            var go = new GameObject(name);
            // Deactivating before any AddComponent is what delays Awake; a component added to an
            // active object would wake with its fields still null.
            go.SetActive(false);
            // With worldPositionStays false, the new object keeps its local position, rotation and
            // scale instead of being adjusted for the parent.
            if (parent != null) go.transform.SetParent(parent.transform, false);
            return go;
        }

        static T Make<T>(string name, GameObject parent = null) where T : Component
        {
            return Make(name, parent).AddComponent<T>();
        }

        /// <summary>
        /// Activates only the component's own object; under an inactive parent it still does not
        /// run until that parent is activated.
        /// </summary>
        static T Show<T>(T component) where T : Component
        {
            component.gameObject.SetActive(true);
            return component;
        }

        /// <summary>
        /// A GameObject passes through and a Component gives its object; null throws
        /// NullReferenceException, and any other Object type fails the cast.
        /// </summary>
        static GameObject Of(Object part) { return part as GameObject ?? ((Component)part).gameObject; }

        /// <summary>Objects or components the scene holds hidden until the code shows them.</summary>
        static void Hide(params Object[] parts)
        {
            foreach (Object part in parts) Of(part).SetActive(false);
        }

        /// <summary>Puts the objects or components under the parent, as the scene nests them.</summary>
        static void Under(Object parent, params Object[] parts)
        {
            // Order matters: a part moved under a hidden object hides with it, and a later Under
            // of the same part moves it again, the last parent winning.
            foreach (Object part in parts) Of(part).transform.SetParent(Of(parent).transform, false);
        }

        /// <summary>A prefab: out of the scene, so only its clones run.</summary>
        static T Prefab<T>(string name) where T : Component
        {
            // MakeAsset comes before activation, so the object is active only once it is out of
            // the scene, and copies made from it start active.
            T prefab = Engine.MakeAsset(Make<T>(name));
            prefab.gameObject.SetActive(true);
            return prefab;
        }

        /// <summary>Gives each null public list or array of the component that many blank items.</summary>
        static void Lists(Component owner, int count)
        {
            // Only public instance fields whose type is an array or exactly List<T> are filled; a
            // field already set, even to an empty list, is left alone.
            foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // For a GameObject[] field the element type is GameObject, for List<Image> it is
                // Image, and for any other field type it is null, which skips the field.
                Type type = f.FieldType.IsArray ? f.FieldType.GetElementType()
                    : f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) ? f.FieldType.GetGenericArguments()[0] : null;
                if (type == null || f.GetValue(owner) != null) continue;
                Array items = Array.CreateInstance(type, count);
                // Items are named from the field and index: field imgCard with count 3 gives
                // imgCard0, imgCard1 and imgCard2.
                for (int i = 0; i < count; i++) items.SetValue(Blank(type, owner.gameObject, f.Name + i), i);
                if (f.FieldType.IsArray) f.SetValue(owner, items);
                else
                {
                    // A T[] cannot be assigned to a List<T> field, so a list of the field's own
                    // type is created and filled item by item.
                    var list = (IList)Activator.CreateInstance(f.FieldType);
                    foreach (object item in items) list.Add(item);
                    f.SetValue(owner, list);
                }
            }
        }

        static object Blank(Type type, GameObject parent, string name)
        {
            // A GameObject item comes back as an active child object of the owner.
            if (type == typeof(GameObject)) return Show(Make<Transform>(name, parent)).gameObject;
            // Each component item gets its own active child object, which still does not run until
            // the owner's hierarchy is active.
            if (typeof(Component).IsAssignableFrom(type)) return Show((Component)Make(name, parent).AddComponent(type));
            // Any other type needs a public parameterless constructor, or Activator.CreateInstance
            // throws; it is not placed in the hierarchy.
            var blank = Activator.CreateInstance(type);
            if (blank is Object asset) asset.name = name;
            return blank;
        }

        /// <summary>LoadingController, SoundManager, NoticeManager and the SmartFox connection, once for the run.</summary>
        static void Persistent()
        {
            // The name check makes a repeated OptionLogin load reuse the single object that
            // DontDestroyOnLoad keeps, instead of adding a second set of managers.
            if (Engine.Objects().Any(o => o.name == "Persistent")) return;
            GameObject persistent = Make("Persistent");
            persistent.AddComponent<LoadingController>();
            persistent.AddComponent<SoundManager>();
            persistent.AddComponent<SmartFoxConnection>();
            // NoticeManager gets five effect prefabs, effect0 to effect4, all made assets out of
            // the scene.
            persistent.AddComponent<NoticeManager>().effects = Enumerable.Range(0, 5).Select(i => Prefab<Transform>("effect" + i).gameObject).ToList();
            Object.DontDestroyOnLoad(persistent);
            // Activated last, after effects is set, so the managers wake with all their fields.
            persistent.SetActive(true);
        }

        static void OptionLogin()
        {
            // Persistent runs first, so the connection and managers are already awake when
            // LoginOptionController wakes.
            Persistent();
            var login = Make<LoginOptionController>("OptionLogin");
            login.boxFail = Make("boxFail", login.gameObject);
            login.boxRegiter = Make("boxRegiter", login.gameObject);
            // prefabSFSResponse here is a plain inactive child named boxQuit, not an asset, so it
            // stays in the scene.
            login.prefabSFSResponse = Make("boxQuit", login.gameObject);
            // inputName is left inactive and sits under boxRegiter; nothing here activates either
            // of them.
            Make<InputField>("inputName", login.boxRegiter);
            Show(login);
        }

        static void HomeOptionScene()
        {
            var all = Make<AllSceneController>("AllScene");
            // Index order matters: Home is 0, then Friend 1, Event 2, Rank 3, Profile 4, Other 5
            // and Shopping 6, which is why index 6 gets the shop controller.
            all.scenes = new List<GameObject>();
            var home = Make<HomeSceneController>("Home", all.gameObject);
            all.scenes.Add(home.gameObject);
            foreach (string panel in new[] { "Friend", "Event", "Rank", "Profile", "Other", "Shopping" })
                all.scenes.Add(Make(panel, all.gameObject));
            all.scenes[6].AddComponent<ShopingSceneController>();
            home.objFirstLogin = Make("objFirstLogin", home.gameObject);
            home.objEventQuaviNix = Make("objEventQuaviNix", home.gameObject);
            home.objEventQuaviNixCTV = Make("objEventQuaviNixCTV", home.gameObject);
            // Under moves each event image into its box, so hiding a box hides its image too.
            Under(home.objEventQuaviNix, home.imgEvenQuaviNix);
            Under(home.objEventQuaviNixCTV, home.imgEvenQuaviNixCTV);
            // The mail badge is created but left inactive while the Text inside it is shown, so
            // the count stays hidden until the badge itself is activated.
            home.textMailUnread = Show(Make<Text>("textMailUnread", Make("mailBadge", home.gameObject)));
            home.eventDayOfWeek = Make<EventDayOfWeek>("EventDayOfWeek", home.gameObject);
            home.eventSpinner = Make<EventSpinner>("EventSpinner", home.gameObject);
            home.eventThreeCard = Make<EventCaoBai>("EventCaoBai", home.gameObject);
            // imgCards gets exactly three shown Images under EventCaoBai.
            home.eventThreeCard.imgCards = Enumerable.Range(0, 3).Select(i => Show(Make<Image>("card" + i, home.eventThreeCard.gameObject))).ToArray();
            // Each of the two event panels gets an inactive child named failNotice that no field
            // holds.
            Make("failNotice", home.eventSpinner.gameObject);
            Make("failNotice", home.eventThreeCard.gameObject);
            home.listToggleSetting = new[] { "Sound", "Music", "Vibrate" }.Select(n => Show(Make<Toggle>(n, home.gameObject))).ToArray();
            foreach (Toggle toggle in home.listToggleSetting)
                toggle.spriteState = new SpriteState { highlightedSprite = new Sprite { name = "on" }, pressedSprite = new Sprite { name = "off" } };
            var freeCoin = Make<FreeBcoin>("FreeBcoin", home.gameObject);
            freeCoin.boxFail = Make("boxFail", freeCoin.gameObject);
            // Like Prefab, boxSuccess is made an asset before it is activated.
            freeCoin.boxSuccess = Engine.MakeAsset(Make<BoxSuccesCTV>("BoxSuccesCTV").gameObject);
            freeCoin.boxSuccess.SetActive(true);
            // Home is shown before AllScene, yet both wake together when the root AllScene is
            // activated, after its scenes list is complete.
            Show(home);
            Show(all);
        }
    
        static void GameMauBinh()
        {
            GameObject canvas = Make("Canvas");
            var game = Make<GameMauBinh>("GameMauBinh", canvas);
            game.canvas = canvas;
            game.objCard = Prefab<CardMauBinh>("Card");
            game.objNotify = Prefab<TextNotify>("Notify").gameObject;
            // TableObjects fills two fields of game through out parameters, so
            // prefabInviteJoinRoom is set before the next line reads its boxInfoInGame.
            TableObjects(canvas, out game.prefabSFSResponse, out game.prefabInviteJoinRoom);
            // The kick and friend buttons go into the player box, so they show and hide with it.
            Under(game.prefabInviteJoinRoom.boxInfoInGame, game.btnKick, game.btnAddFriend, game.btnRemoveFriend);
            game.objChattingController = Show(Make<ChattingController>("Chat", canvas));
            game.objAudience = Make<Audience>("Audience", canvas);
            game.effectBuzz = Make("effectBuzz", canvas);
            game.txtChiAt = Make<Text>("txtChiAt", canvas);
            game.boxChat = Make("boxChat", canvas);
            game.posPlayer = new List<Vector2> { new Vector2(0, -3), new Vector2(5, 0), new Vector2(0, 3), new Vector2(-5, 0) };
            // One MauBinhPlayer per entry of posPlayer, so four positions give Player0 to Player3;
            // the seat count follows posPlayer.
            game.objPlayers = game.posPlayer.Select((p, i) => Make<MauBinhPlayer>("Player" + i, canvas)).ToList();
            // One ChatText prefab shared by all seats.
            ChatText chatText = Prefab<ChatText>("ChatText");
            foreach (MauBinhPlayer player in game.objPlayers)
            {
                player.mCanvas = canvas;
                player.objShowMoney = game.objNotify;
                player.objChatText = chatText.gameObject;
                // Every seat shares the same notify prefab, chat text prefab and invite box;
                // nothing is copied per seat here.
                player.objBoxInvitePlayer = game.prefabInviteJoinRoom.gameObject;
                // The empty seat's picture and lock stand beside the seat, which is hidden when empty.
                Under(canvas, player.objNonActive);
                Under(player.objNonActive, player.imgNonPlayer, player.imgLock);
                Hide(player.imgLock, player.imgHost, player.imgResult, player.imgChat, player.imgChatSimple, player.objPlayGame, player.objCards, player.ShowLimbsCard);
                // Lists must run before the Under calls that pass imaCard and listImgCard, so
                // those lists already hold their 13 items when they are moved under objCards and
                // ShowLimbsCard.
                Lists(player, 13);
                Under(player.objPlayGame, player.imgState, player.txtState);
                Under(player.objPopResult, player.txtResult, player.txtMoney);
                Under(player.objCards, player.imaCard.ToArray());
                Under(player.ShowLimbsCard, player.listImgCard.ToArray());
                Under(player.ShowLimbsCard, player.imgTypeLimbsCard);
                // imgTextNotifyLimbs is also hidden only after Lists has filled it.
                Hide(player.imgTextNotifyLimbs.ToArray());
                Show(player);
            }
            // The game's own null lists get 5 items each, while the players' lists above got 13.
            Lists(game, 5);
            // Three shown Images, imgLimbs1 to imgLimbs3, are placed on the canvas with no field
            // holding them.
            foreach (string limb in new[] { "imgLimbs1", "imgLimbs2", "imgLimbs3" }) Show(Make<Image>(limb, canvas));
            SettingControler setting = Show(Make<SettingControler>("Setting", canvas));
            // The settings popup's buttons and inputs go under objStetting, which is then hidden
            // with all of them.
            Under(setting.objStetting, setting.bntNum4, setting.btnNum2, setting.btnNum3, setting.btnOk, setting.btnCanel, setting.inputTextMoney, setting.inputTextPass);
            Hide(setting.objStetting);
            BoxExitController exit = Show(Make<BoxExitController>("BoxExit", canvas));
            // The exit controller is given the game's own objBoxExit, so both scripts drive one
            // object.
            exit.objBoxExit = game.objBoxExit;
            Under(exit.objBoxExit, exit.btnOk, exit.btnCancel);
            // Both boxes start at zero scale rather than being deactivated; the chained assignment
            // gives each the same Vector3.zero.
            game.objBoxExit.transform.localScale = game.objBoxBinhLung.transform.localScale = Vector3.zero;
            Show(game);
            // Activating the canvas last is what wakes every script built above.
            canvas.SetActive(true);
        }
    
        /// <summary>The table's shared objects: the settings popup and the player box.</summary>
        static void TableObjects(GameObject canvas, out GameObject prefabSFSResponse, out InviteJoinRoomControl invite)
        {
            // The SFS response box becomes a prefab out of the scene, while the player box is a
            // live, shown object on the canvas.
            prefabSFSResponse = Prefab<SFSResponseOutGamePlay>("SFSResponse").gameObject;
            invite = Show(Make<InviteJoinRoomControl>("InviteJoinRoom", canvas));
            invite.boxInfoInGame = Make("boxInfoInGame", invite.gameObject);
            Under(invite.boxInfoInGame, invite.txtName, invite.txtMoney, invite.imgAvatar);
        }

        static void GameTLMN()
        {
            GameObject canvas = Make("Canvas");
            var game = Make<GameTLMN>("GameTLMN", canvas);
            TableObjects(canvas, out game.prefabSFSResponse, out game.prefabInviteJoinRoom);
            game.deck = Show(Make<TLMNDeck>("Deck", canvas));
            TLMNCard card = Make<TLMNCard>("Card");
            card.rect = (RectTransform)card.transform;
            card.gameObject.AddComponent<TLMNCardEventHandler>().card = card;
            // The card is given its handler, which points back to it, before MakeAsset and is
            // activated only afterwards, in the same order Prefab uses.
            game.deck.cardPrefab = Engine.MakeAsset(card);
            card.gameObject.SetActive(true);
            // Four seats, Player0 to Player3, all of the same TLMNPlayer type.
            game.players = Enumerable.Range(0, 4).Select(i => Make<TLMNPlayer>("Player" + i, canvas)).ToList();
            foreach (TLMNPlayer player in game.players)
            {
                player.rect = (RectTransform)player.transform;
                Under(player.ui, player.txtName, player.txtMoney, player.imgAvatar);
                Under(player.moneyPopup, player.txtResultMoney);
                Hide(player.imgReady, player.imgPass, player.imgHost, player.imgResult, player.imgTimeCircle, player.imgTimeBar, player.moneyPopup,
                    player.chatEmotion, player.chatSimpleText, player.chatText, player.flyingMoney);
                // Seven items for every null list of each seat.
                Lists(player, 7);
                Show(player);
            }
            game.imgNotice = Make<Image>("imgNotice", canvas);
            // txtSuperWin sits inactive under imgNotice, and no field holds it.
            Make<Text>("txtSuperWin", game.imgNotice.gameObject);
            game.txtNotice = Make<Text>("txtNotice", canvas);
            Hide(game.effectBuzz, game.shadowCard);
            Lists(game, 4);
            // Runs after Lists(game, 4), so an array field objLock already holds its four items;
            // an array is passed as Hide's params array itself, hiding every item.
            Hide(game.objLock);
            Show(game);
            canvas.SetActive(true);
        }
    
        /// <summary>
        /// Used by the Cao, Catte and Phom tables: a shown controller whose alert text and buzz
        /// effect start hidden.
        /// </summary>
        static AlertController Alerts(GameObject canvas)
        {
            var alerts = Show(Make<AlertController>("Alert", canvas));
            alerts.txtAlert.gameObject.SetActive(false);
            alerts.effectBuzz.SetActive(false);
            return alerts;
        }

        /// <summary>A card prefab of that kind, with its face and its button.</summary>
        static T CardPrefab<T>() where T : Card
        {
            T card = Make<T>("Card");
            card.gameObject.AddComponent<Image>().sprite = new Sprite { name = "back" };
            card.gameObject.AddComponent<Button>();
            // Image and Button are added before MakeAsset and activation, so copies carry both.
            Engine.MakeAsset(card).gameObject.SetActive(true);
            return card;
        }

        static void GameCao()
        {
            GameObject canvas = Make("Canvas");
            var game = Make<GameCao>("GameCao", canvas);
            TableObjects(canvas, out game.prefabSFSResponse, out game.prefabInviteJoinRoom);
            game.caoAlertController = Alerts(canvas);
            CaoCard card = CardPrefab<CaoCard>();
            card.rectTranform = (RectTransform)card.transform;
            // Five seats: index 0 is CaoMyPlayer and 1 to 4 are CaoOpponent; the cast to CaoPlayer
            // gives the conditional one type for both branches.
            game.objPlayers = Enumerable.Range(0, 5).Select(i => i == 0 ? (CaoPlayer)Make<CaoMyPlayer>("Player0", canvas) : Make<CaoOpponent>("Player" + i, canvas)).ToList();
            foreach (CaoPlayer player in game.objPlayers)
            {
                player.gameCao = game;
                // Every seat shares the single card prefab.
                player.objCard = card;
                player.rectTransform = (RectTransform)player.transform;
                Under(player.objUI, player.txtUserName, player.txtUserMoney, player.imgAvatar, player.objHost);
                Under(player.objWinLose, player.txtMoneyWinLose);
                Under(player.objScore, player.txtScore);
                Hide(player.objHost, player.objReady, player.objResult, player.objScore);
                Show(player);
            }
            var controller = Make<CaoController>("CaoController", canvas);
            controller.gameCao = game;
            controller.boxLeaveRoom = Make("boxLeaveRoom", canvas);
            // The leave box is new, but the player info box reuses the invite box from
            // TableObjects, so the kick and add-friend buttons sit inside that shared box.
            controller.boxInfoPlayer = game.prefabInviteJoinRoom.boxInfoInGame;
            Under(controller.boxInfoPlayer, controller.btnKick, controller.btnAddFriend);
            Show(controller);
            Lists(game, 5);
            // Hidden after Lists(game, 5), for the same reason as objLock in GameTLMN.
            Hide(game.objLocks);
            Show(game);
            canvas.SetActive(true);
        }
    
        static void GameCatte()
        {
            GameObject canvas = Make("Canvas");
            var game = Make<GameCatte>("GameCatte", canvas);
            TableObjects(canvas, out game.prefabSFSResponse, out game.prefabInviteJoinRoom);
            game.catteAlertController = Alerts(canvas);
            CatteCard card = CardPrefab<CatteCard>();
            card.rectTranform = (RectTransform)card.transform;
            // The strongest-card mark is hidden on the prefab itself, so each copy starts with it
            // hidden.
            Hide(card.objStrongest);
            // All five seats are CatteOpponent and none is a separate own-player type; the cast
            // types the list as CattePlayer.
            game.objPlayers = Enumerable.Range(0, 5).Select(i => (CattePlayer)Make<CatteOpponent>("Player" + i, canvas)).ToList();
            foreach (CattePlayer player in game.objPlayers)
            {
                player.gameCatte = game;
                player.objCard = card;
                player.rectTransform = (RectTransform)player.transform;
                Under(player.objUI, player.txtUserName, player.txtUserMoney, player.imgAvatar, player.objHost);
                Under(player.objWinLose, player.txtWinLose, player.txtMoneyWinLose);
                Hide(player.objHost, player.objReady, player.objResult, player.imgTime);
                Show(player);
            }
            // txtRound is a shown Text inside imgRound, so it appears whenever imgRound does.
            Show(Make<Text>("txtRound", game.imgRound.gameObject));
            Lists(game, 5);
            Hide(game.objLocks);
            Show(game);
            canvas.SetActive(true);
        }
    
        static void GamePhom()
        {
            GameObject canvas = Make("Canvas");
            var game = Make<GamePhom>("GamePhom", canvas);
            TableObjects(canvas, out game.prefabSFSResponse, out game.prefabInviteJoinRoom);
            game.phomAlertController = Alerts(canvas);
            PhomCard card = CardPrefab<PhomCard>();
            card.rectTranform = (RectTransform)card.transform;
            // Four seats: Player0 is PhomMyPlayer and the rest are PhomOpponent.
            game.objPlayers = Enumerable.Range(0, 4).Select(i => i == 0 ? (PhomPlayer)Make<PhomMyPlayer>("Player0", canvas) : Make<PhomOpponent>("Player" + i, canvas)).ToList();
            foreach (PhomPlayer player in game.objPlayers)
            {
                player.gamePhom = game;
                player.objCard = card;
                player.rectTransform = (RectTransform)player.transform;
                // objScore and its txtScore are built here as shown children of the seat, while
                // GameCao leaves both to its existing fields.
                player.txtScore = Show(Make<Text>("txtScore", Show(Make<Transform>("objScore", player.gameObject)).gameObject));
                Under(player.objWinLose, player.txtWinLose, player.txtMoneyWinLose);
                Under(player.objUI, player.txtUserName, player.txtUserMoney, player.imgAvatar, player.objHost);
                Hide(player.objHost, player.objReady, player.objResult, player.imgTime);
                // Four items for every null list of each seat.
                Lists(player, 4);
                Show(player);
            }
            Show(Make<Text>("txtRound", game.imgRound.gameObject));
            Lists(game, 4);
            Hide(game.objLocks);
            Show(game);
            canvas.SetActive(true);
        }
    
        static void GameXiPe()
        {
            GameObject canvas = Make("Canvas");
            var game = Make<GameXiPe>("GameXiPe", canvas);
            TableObjects(canvas, out game.prefabSFSResponse, out game.prefabInviteJoinRoom);
            game.effect = Show(Make<XiPeEffect>("Effect", canvas));
            // The effect gets two items in each of its null lists.
            Lists(game.effect, 2);
            MoneyTo moneyTo = Prefab<MoneyTo>("MoneyTo");
            Lists(moneyTo, 4);
            BoxTo boxTo = Prefab<BoxTo>("BoxTo");
            // MoneyTo has its four-item lists filled before BoxTo is pointed at it, so BoxTo
            // refers to that one MoneyTo prefab.
            boxTo.pfMoneyTo = moneyTo;
            GameObject notify = Prefab<TextNotify>("Notify").gameObject;
            GameObject chatText = Prefab<ChatText>("ChatText").gameObject;
            game.listPlayer = Enumerable.Range(0, 5).Select(i => Make<XiPePlayer>("Player" + i, canvas)).ToList();
            foreach (XiPePlayer player in game.listPlayer)
            {
                // Each seat gets its own five shown XiPeCard children, Card0 to Card4, instead of
                // copies of a shared prefab.
                player.ListCard = Enumerable.Range(0, 5).Select(i =>
                {
                    XiPeCard card = Show(Make<XiPeCard>("Card" + i, player.gameObject));
                    // imgCard is read from the card's own object, not from a child.
                    card.imgCard = card.GetComponent<Image>();
                    return card;
                }).ToList();
                player.pfTo = boxTo;
                player.objShowAddMoney = notify;
                player.objChatText = chatText;
                player.objBoxInvitePlayer = game.prefabInviteJoinRoom.gameObject;
                Under(player.objPlayer, player.txtName, player.txtMoney, player.imgAvarta, player.objReady, player.objHost);
                Under(player.objNonPlayer, player.objAddPlayer, player.objLockPLayer);
                Under(player.objResult, player.imgResult);
                Hide(player.objHost, player.objReady, player.objResult, player.imgChat);
                Show(player);
            }
            // The three bet buttons go under objBetButtons and show and hide with it.
            Under(game.objBetButtons, game.btnNhuongTo, game.btnTheo, game.btnTo);
            // gameManager is set after Show, but the canvas is still inactive, so FinalCardClick
            // has not woken yet and the link is in place in time.
            Show(Make<FinalCardClick>("FinalCard", canvas)).gameManager = game;
            Show(game);
            canvas.SetActive(true);
        }
    
        static void GameTaiXiu()
        {
            GameObject canvas = Make("Canvas");
            var game = Make<GameTaiXiuManager>("GameTaiXiu", canvas);
            // Unlike the card tables, this table takes only the SFS response prefab and no player
            // box.
            game.prefabSFSResponse = Prefab<SFSResponseOutGamePlay>("SFSResponse").gameObject;
            // The chip prefab is a bare Text object.
            game.chipPrefab = Prefab<Text>("Chip").gameObject;
            game.objWinLose = Make("objWinLose", canvas);
            Under(game.objWinLose, game.txtWinMoney, game.txtLoseMoney);
            // Eighteen shown bet areas, BetArea0 to BetArea17, are set before Lists, which skips
            // fields that are already filled, so it leaves them as they are.
            game.betAreas = Enumerable.Range(0, 18).Select(i => Show(Make<Transform>("BetArea" + i, canvas))).ToList();
            // Every other null list of the game gets sixteen items.
            Lists(game, 16);
            Show(game);
            canvas.SetActive(true);
        }
    }
}
