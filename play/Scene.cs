// The host's scene: the objects that src/ finds, the components it takes from them, the inspector
// values it reads and the prefabs it instantiates. Art stays blank.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Play
{
    public static partial class Scene
    {
        // The whole scene, made inside Engine.LoadScene: made in this order, woken in this order.
        public static void Build()
        {
            foreach (JsonProperty p in DataFiles.Read("layers.json").EnumerateObject())
                LayerMask.SetLayerName(int.Parse(p.Name), p.Value.GetString());
            // The navmesh: the bear and the dinosaurs walk the ground, the fish swim the water.
            NavMesh.Bake("Filed", "Default");
            NavMesh.Bake("River", "River");
            BuildParameters();
            BuildGui();
            BuildChars();
            BuildField();
            BuildCore();
        }

        static void BuildParameters()
        {
            GameObject parameters = Obj("ParameterManager");
            sParameterManager pm = parameters.AddComponent<sParameterManager>();
            DataFiles.Fill(pm, DataFiles.Read("parameters.json"));
            pm.BGMSource = SoundSource("BGMSource");
            pm.SESource = SoundSource("SESource");
            pm.ENVSource = SoundSource("ENVSource");
            GameObject strings = Obj("GameString");
            DataFiles.Fill(strings.AddComponent<GameString>(), DataFiles.Read("strings.json"));
        }

        static GameObject SoundSource(string name)
        {
            GameObject source = Prefab(name);
            source.AddComponent<AudioSource>();
            return source;
        }

        // The managers that the game manager finds, then the game manager itself, last.
        static void BuildCore()
        {
            GameObject tutorial = Obj("TutorialManager");
            tutorial.AddComponent<sTutorialManager>();
            GameObject arrow = Obj("Arrow");
            arrow.AddComponent<sArrow>();
            Clips(arrow, "idle=1:loop");
            Render(Obj("joint1", arrow)).enabled = false;   // shown by the tutorial when it points
            Obj("ItemShop").AddComponent<ItemShop>();
            Obj("GameManager").AddComponent<sGameManager>();
        }

        // ---- builders ----

        // An object of the scene, or of a prefab when its parent belongs to one.
        public static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null)
            {
                go.transform.parent = parent.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
            }
            go.active = active;
            return go;
        }

        public static GameObject Obj(string name, GameObject parent, float x, float y, float z, bool active = true)
        {
            GameObject go = Obj(name, parent, active);
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        // A prefab: outside the scene until instantiated.
        public static GameObject Prefab(string name) { return Engine.CreatePrefab(name); }

        // Legacy clips "name=seconds", with ":loop" or ":clamp"; the first is the default clip.
        public static Animation Clips(GameObject go, params string[] specs)
        {
            Animation anim = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
            foreach (string spec in specs)
            {
                string[] parts = spec.Split('=', ':');
                WrapMode mode = parts.Length > 2 ? (parts[2] == "loop" ? WrapMode.Loop : WrapMode.ClampForever) : WrapMode.Once;
                anim.AddClip(new AnimationClip(parts[0], float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture), mode), parts[0]);
            }
            return anim;
        }

        // A box collider of the given size on the named layer.
        public static BoxCollider Box(GameObject go, Vector3 size, string layer = null)
        {
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.size = size;
            if (layer != null) go.layer = LayerMask.NameToLayer(layer);
            return box;
        }

        public static Renderer Render(GameObject go) { return go.GetComponent<Renderer>() ?? go.AddComponent<Renderer>(); }

        // A skinned body with the given number of bone objects (named bone_0..).
        public static SkinnedMeshRenderer Skin(GameObject go, int bones)
        {
            SkinnedMeshRenderer skin = go.AddComponent<SkinnedMeshRenderer>();
            skin.bones = new Transform[bones];
            for (int i = 0; i < bones; i++) skin.bones[i] = Obj("bone_" + i, go).transform;
            return skin;
        }

        // An EZGUI button with a collider on the EZGUI layer, so a user can tap it by name.
        public static UIButton Button(string name, GameObject parent, bool active = true)
        {
            GameObject go = Obj(name, parent, active);
            Box(go, new Vector3(1, 1, 0.1f), "EZGUI");
            return go.AddComponent<UIButton>();
        }

        // A button that calls a method of a script by name, as the scene wires onPress* handlers.
        public static UIButton Button(string name, GameObject parent, MonoBehaviour script, string method, bool active = true)
        {
            UIButton button = Button(name, parent, active);
            button.scriptWithMethodToInvoke = script;
            button.methodToInvoke = method;
            return button;
        }

        public static SpriteText Text(string name, GameObject parent, string text = "", bool active = true)
        {
            SpriteText label = Obj(name, parent, active).AddComponent<SpriteText>();
            label.Text = text;
            return label;
        }

        public static UIProgressBar Bar(string name, GameObject parent, bool active = true)
        {
            return Obj(name, parent, active).AddComponent<UIProgressBar>();
        }
    }
}
