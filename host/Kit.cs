// The Unity player's part: what a scene file holds, made in code. Blank placeholder objects named
// after the fields that the scripts read (TutorialUI[8]) or, for buttons, after the call they make.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace PlayerHost
{
    public static class Kit
    {
        public static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform);
            go.SetActive(active);
            return go;
        }

        /// <summary>A page shown and hidden by its scale, one or zero.</summary>
        public static GameObject Page(string name, GameObject parent, bool shown)
        {
            GameObject page = Obj(name, parent);
            page.transform.localScale = shown ? Vector3.one : Vector3.zero;
            return page;
        }

        /// <summary>Objects named field[0], field[1]... as an array field holds them.</summary>
        public static GameObject[] Objs(string field, int count, GameObject parent, bool active = true)
        {
            GameObject[] made = new GameObject[count];
            for (int i = 0; i < count; i++) made[i] = Obj(field + "[" + i + "]", parent, active);
            return made;
        }

        public static Text Label(string name, GameObject parent, string text = "")
        {
            Text label = Obj(name, parent).AddComponent<Text>();
            label.text = text;
            return label;
        }

        /// <summary>A button named after the call it makes.</summary>
        public static GameObject Button(string call, GameObject parent, Action onClick, bool active = true)
        {
            GameObject go = Obj(call, parent, active);
            go.AddComponent<Button>().onClick.AddListener(onClick);
            return go;
        }

        public static Slider Slider(string name, GameObject parent, float maxValue, Action changed = null)
        {
            Slider slider = Obj(name, parent).AddComponent<Slider>();
            slider.maxValue = maxValue;
            slider.wholeNumbers = maxValue > 1;
            if (changed != null) slider.onValueChanged.AddListener(value => changed());
            return slider;
        }

        public static AudioSource Sound(string name, GameObject parent)
        {
            return Obj(name, parent).AddComponent<AudioSource>();
        }

        public static Image Faded(string name, GameObject parent, bool active = true)
        {
            Image image = Obj(name, parent, active).AddComponent<Image>();
            image.color = new Color(1, 1, 1, 0);
            return image;
        }

        /// <summary>The character's enter-car animation: it opens the door, shuts it, then calls lastEvent.</summary>
        public static void EnterCarClip(GameObject character, string lastEvent)
        {
            EnterCarAnimation clip = character.AddComponent<EnterCarAnimation>();
            clip.events = new[] { "OpenDoor", "CloseDoor", lastEvent };
            clip.times = new[] { 0.5f, 1.5f, 2f };
        }

        /// <summary>The loading page: hidden until the scene to load is set, then it loads it.</summary>
        public static GameObject Loading(string name, GameObject parent)
        {
            GameObject page = Obj(name, parent, false);
            LoadingPage loading = page.AddComponent<LoadingPage>();
            loading.loadingPageSlider = Slider("loadingPageSlider", page, 1);
            loading.loadingPagePercentText = Label("loadingPagePercentText", page);
            return page;
        }

        /// <summary>The shop page of Home and Upgrade: five cash packs (products 4 to 8), a video and its buttons.</summary>
        public static ShopPage Shop(GameObject parent, out Text shopTotalCash)
        {
            GameObject page = Page("shopPage", parent, false);
            ShopPage shop = page.AddComponent<ShopPage>();
            shop.AllUI_Btns = new GameObject[11];
            shop.packsCostText = new Text[5];
            shop.AllUI_Btns[0] = Label("AllUI_Btns[0]", page, "SHOP").gameObject;
            for (int i = 0; i < shop.packsCostText.Length; i++)
            {
                int product = 4 + i;
                shop.AllUI_Btns[1 + i] = Button("ShopBuClick " + product, page, () => shop.ShopBuClick(product));
                shop.packsCostText[i] = Label("packsCostText[" + i + "]", shop.AllUI_Btns[1 + i]);
            }
            shop.AllUI_Btns[6] = Button("Shop_WatchVideo_Click", page, () => shop.Shop_WatchVideo_Click());
            shop.AllUI_Btns[7] = Label("AllUI_Btns[7]", page, "WATCH A VIDEO FOR FREE CASH").gameObject;
            shop.AllUI_Btns[8] = Button("Shop_MoreGames_Click", page, () => shop.Shop_MoreGames_Click());
            shop.AllUI_Btns[9] = Obj("AllUI_Btns[9]", page);
            shopTotalCash = Label("shopTotalCash", shop.AllUI_Btns[9]);
            shop.AllUI_Btns[10] = Button("Shop_Back_Click", page, () => shop.Shop_Back_Click());
            return shop;
        }
    }
}
