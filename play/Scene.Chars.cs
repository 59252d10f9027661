// The characters part of the scene: the cameras, the bear with its tools and fishing gear, and the
// dinosaur, fish, insect and item managers with the prefabs they instantiate.
using UnityEngine;

namespace Play
{
    public static partial class Scene
    {
        static void BuildChars()
        {
            GameObject main = Obj("Main Camera");
            main.tag = "MainCamera";
            main.AddComponent<Camera>();
            // The cameras find Camera.main and "FiledManager" themselves in Start (CameraBase.Initialize).
            GameObject cameras = Obj("CameraManager");
            cameras.AddComponent<sCameraManager>();
            // The island and branch cameras look down on the field, so the doors around the bear are in view.
            Cam<CameraPlayer>(cameras).g_CameraHeight = 8f;
            Cam<CameraCaveBranch>(cameras).g_CameraHeight = 8f;
            Cam<CameraCaveEntrance>(cameras);
            Cam<CameraCaveFloor>(cameras); Cam<CameraFish>(cameras); Cam<CameraFishArea>(cameras);
            Cam<CameraFishing>(cameras); Cam<CameraFossil>(cameras); Cam<CameraItem>(cameras);
            Cam<CameraSamonDinosaur>(cameras);

            BuildBear();
            BuildDinosaurs();
            BuildFish();
            BuildInsects();
            Obj("ItemManager").AddComponent<sItemManager>();
        }

        // The code's default speed (0.1 of the gap per second) would take about 40 s to settle, and
        // the insect, drink, honey and scatter sequences wait for the camera to arrive.
        static T Cam<T>(GameObject go) where T : CameraBase
        {
            T cam = go.AddComponent<T>();
            typeof(T).GetField("g_CameraSpeed").SetValue(cam, 3f);
            return cam;
        }

        // A particle effect: a one-shot burst whose object destroys itself when its particles are
        // gone, unless the code keeps the effect and ends it itself (continuous).
        static GameObject Effect(string name, bool continuous = false)
        {
            GameObject effect = Prefab(name);
            ParticleEmitter emitter = effect.AddComponent<ParticleEmitter>();
            if (continuous) return effect;
            emitter.oneShot = true;
            effect.AddComponent<ParticleAnimator>().autodestruct = true;
            return effect;
        }

        static void BuildBear()
        {
            // The game places the bear (at (250, 0.6138, -10) in a new game) with the agent off.
            GameObject kuma = Obj("Kuma", null, 250f, 0.6138f, -10f);
            kuma.tag = "Player";
            kuma.AddComponent<NavMeshAgent>();
            // Wrap modes the code sets itself are left plain; the clips it waits to end clamp.
            Clips(kuma, "idle=2:loop", "walk=2.4:loop", "run=2.4:loop", "item_equip=1", "insect_get=1", "insect_pause=2:clamp",
                "dig_rod=2", "dig_jump=1.5:clamp", "dig_shovel=1.5:clamp", "dig_drill=0.5:loop", "dig_ax=1.5", "glad=2.5",
                "fishing_cast=2", "fishing_hit=1:loop", "fishing_get=1.5:clamp", "eat=6.5", "fishing_failed=1",
                "drink=2.5:clamp", "food_scatter=2:clamp");
            KumaControl control = kuma.AddComponent<KumaControl>();
            GameObject body = Obj("chr_null", kuma);
            Render(Obj("obj_a", body));
            // Bones 14 and 15 are the hands (the fish is carried to 14 and held by 15), 19 holds drink and jar.
            SkinnedMeshRenderer skin = Skin(Obj("obj_b", body), 20);
            control.g_LeftHand = skin.bones[14].gameObject;
            control.g_RightHand = skin.bones[15].gameObject;
            control.g_FossilModel = Prefab("FossilModel");
            control.g_FossilModel.AddComponent<sFossilObject>();
            Render(Obj("obj_k_001", control.g_FossilModel));
            control.g_HoneyParticle = Effect("HoneyParticle");
            control.g_ScatterParticle1 = Effect("ScatterParticle1");
            control.g_ScatterParticle2 = Effect("ScatterParticle2");

            // The tools, found by name or tag; the bear puts each in its right hand when equipped.
            GameObject hit = Effect("HitParticle");
            GameObject wood = Obj("WoodRod");
            wood.AddComponent<sWoodRod>();
            Render(Obj("obj", wood));
            GameObject drill = Obj("Drill");
            drill.AddComponent<sDrill>().g_HitParticle = hit;
            Clips(drill, "drill=0.5:loop");
            GameObject bit = Obj("doril_root", drill);
            Render(bit);
            foreach (string part in new[] { "doril_R", "doril_rotation", "doril_rotatin_end", "sentan" }) bit = Obj(part, bit);
            GameObject pickAx = Obj("PickAx");
            pickAx.tag = "PickAx";
            pickAx.AddComponent<sPickAx>().g_HitParticle = hit;
            Render(Obj("obj", pickAx));
            Obj("sentan_R", pickAx);
            GameObject shovel = Obj("Shovel");
            shovel.tag = "Shovel";
            shovel.AddComponent<sShovel>().g_HitParticle = hit;
            Render(Obj("obj", shovel));
            Obj("sentan", shovel);
            GameObject jar = Obj("Jar");
            jar.AddComponent<sJar>();
            Render(Obj("obj", jar));
            Obj("Drink").AddComponent<sDrink>();

            // Fishing: the rod's skin is found by the name "b_tsuri_root"; its bone 3 holds the float.
            GameObject rod = Obj("FishingRod");
            rod.tag = "FishingRod";
            Clips(rod, "idle=2:loop", "walk=2:loop", "run=2:loop", "cast=3", "get=1", "hit=1:loop");
            rod.AddComponent<sFishingRod>();
            Skin(Obj("b_tsuri_root", rod), 9);
            GameObject buoy = Obj("FishingFloat");
            buoy.tag = "FishingFloat";
            buoy.AddComponent<Rigidbody>();
            Box(buoy, new Vector3(0.2f, 0.2f, 0.2f));
            Clips(buoy, "idle=2:loop", "explores=1:loop", "hook=1:loop", "hit=1:loop");
            GameObject ripple = Effect("Ripple", true);
            ripple.particleEmitter.emit = false;   // until the float lands
            buoy.AddComponent<sFishingFloat>().m_RippleAnim = ripple;
            Render(Obj("f_002", buoy));
        }

        static void BuildDinosaurs()
        {
            sDinosaurManager manager = Obj("DinosaurManager").AddComponent<sDinosaurManager>();
            // Indexed by DinosaurParam.KIND.
            manager.m_DinosaurObject = new[] {
                Dinosaur<TRexControl>("TRex", "obj", "obj_ita"),
                Dinosaur<TriceratopsControl>("Triceratops", "obj_a", "obj_b", "obj_c", "obj_d", "obj_e", "obj_f"),
                Dinosaur<ApatoSaurusControl>("ApatoSaurus", "obj", "obj_ita"),
                Dinosaur<StegosaurusControl>("Stegosaurus", "obj", "obj_ita"),
                Dinosaur<PteranodonControl>("Pteranodon", "fry/obj", "fry/obj_ita", "Shadow") };
            Clips(manager.m_DinosaurObject[(int)DinosaurParam.KIND.STEGOSAURUS], "down=2:clamp", "sleep_loop=2:loop", "stand=2:clamp");
            // Flying repeats its Event_Flying at 3.36 s for each glide.
            Clips(manager.m_DinosaurObject[(int)DinosaurParam.KIND.PTERANODON], "takeoff=2:clamp", "flying=4:loop", "landing=2:clamp");
            // The slot points on the main island around the house, two per slot; the farther one from the bear is used.
            float[] points = { 20f, -4f, 36f, -16f, 22f, -18f, 34f, -2f, 16f, -10f, 40f, -10f };
            string[] names = { "A0", "A1", "B0", "B1", "C0", "C1" };
            for (int i = 0; i < names.Length; i++) Obj(names[i], null, points[2 * i], 23.5f, points[2 * i + 1]).tag = "DinosaurPoint";
        }

        // A dinosaur prefab: the touch collider and DinosaurChrNull sit on "chr_null"; the first mesh
        // carries three materials (skin, eye, and the second skin Apatosaurus sets).
        static GameObject Dinosaur<T>(string name, params string[] meshes) where T : DinosaurBase
        {
            GameObject dino = Prefab(name);
            dino.AddComponent<NavMeshAgent>();
            Clips(dino, "idle=2:loop", "walk=2:loop", "run=2:loop", "barks=2:clamp");
            GameObject body = Obj("chr_null", dino);
            body.tag = "Dinosaur";
            Box(body, new Vector3(3f, 3f, 3f), "Dinosaur").center = new Vector3(0f, 1.5f, 0f);
            body.AddComponent<DinosaurChrNull>();
            for (int i = 0; i < meshes.Length; i++)
            {
                GameObject parent = body;
                string[] path = meshes[i].Split('/');
                for (int p = 0; p < path.Length; p++)
                    parent = (parent.transform.FindChild(path[p]) ?? Obj(path[p], parent).transform).gameObject;
                Renderer mesh = Render(parent);
                if (i == 0) mesh.materials = new[] { new Material(), new Material(), new Material() };
            }
            T control = dino.AddComponent<T>();
            control.g_MouthObject = Obj("mouth", body);
            control.g_BarksParticle1 = Effect(name + "BarksParticle1");
            control.g_BarksParticle2 = Effect(name + "BarksParticle2");
            return dino;
        }

        static void BuildFish()
        {
            GameObject fish = Prefab("Fish");
            fish.AddComponent<NavMeshAgent>();
            Clips(fish, "idle=2:loop", "walk=2:loop", "run=2:loop", "attack=1:loop", "escape=1:loop", "eat=1:loop", "get=1:loop");
            FishControl control = fish.AddComponent<FishControl>();
            Obj("chr_null", fish);
            control.g_SplashParticle = Effect("SplashParticle");
            control.g_DurationSplashParticle = Effect("DurationSplashParticle", true);
            // The spawn points are gathered once, in the manager's Awake, so they live in the scene.
            GameObject points = Obj("FishPoint");
            Obj("Lake0", points, 41f, 23f, -21f).tag = "PointLake";
            Obj("Lake1", points, 45f, 23f, -20f).tag = "PointLake";
            Obj("River0", points, 12.1f, 23f, -13.5f).tag = "PointRiver";
            Obj("River1", points, 17.2f, 23f, -18.7f).tag = "PointRiver";
            Obj("Sea0", points, 50f, 22.5f, 6f).tag = "PointSea";
            Obj("Sea1", points, 6f, 22.5f, 6f).tag = "PointSea";
            Obj("FishManager").AddComponent<sFishManager>().m_FishObject = fish;
        }

        // One insect prefab per InsectParam.KIND; the textured mesh is "joint2" or "W_Root" by kind,
        // and the touch collider sits on the object that holds InsectControl.
        static void BuildInsects()
        {
            var models = new GameObject[(int)InsectParam.KIND.NUM];
            for (int k = 0; k < models.Length; k++)
            {
                GameObject insect = models[k] = Prefab("Insect" + (InsectParam.KIND)k);
                insect.tag = "Insect";
                Box(insect, new Vector3(0.5f, 0.5f, 0.5f), "Insect");
                Clips(insect, "idle=2:loop", "move=2:loop");
                insect.AddComponent<InsectControl>();
                bool wings = k == (int)InsectParam.KIND.I002 || k == (int)InsectParam.KIND.I005
                    || k == (int)InsectParam.KIND.I007 || k == (int)InsectParam.KIND.I009;
                Render(Obj(wings ? "W_Root" : "joint2", insect));
            }
            Obj("InsectManager").AddComponent<sInsectManager>().g_InsectModel = models;
        }
    }
}
