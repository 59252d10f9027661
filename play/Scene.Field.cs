// The field part of the scene: the field manager with its field prefabs (main island, cave branch,
// cave rooms, blocks, summon stage), the entrances, the light and the ambience.
using UnityEngine;

namespace Play
{
    public static partial class Scene
    {
        // Where the fields lie. The main island's ground is a flat plane at the height of
        // sGameManager's m_DinosaurPosition (28.17, 23.57, -9.65), x -2..58, z -40..20; its
        // "field_center" (the centre its curved-ground maths turns "up" around) lies far below.
        // Its camera looks along +z, so the cave doors stand at its south edge, the rest ahead.
        // Cave room N is moved to x = 250 + 50 * N by its own scripts, its camera 13 units toward
        // -x at z >= -13; the branch lies at x = 150 (its camera at z >= -13), the summon stage at
        // x = -150. Each field's walkable ground is a box tagged and layered "Filed".
        static void BuildField()
        {
            const float Main = 23.57184f, Floor = 0.6138f;   // ground heights: main island, caves (the bear's start)
            Vector3 branchPos = new Vector3(150f, 0f, 10f);

            GameObject manager = Obj("FiledManager");
            sFiledManager field = manager.AddComponent<sFiledManager>();
            field.p_FiledMain = MainField();
            field.p_WaterFallsSplash = Prefab("p_WaterFallsSplash");
            field.p_WaterFalls = Prefab("p_WaterFalls");
            field.p_VolcanoSmoke = Prefab("p_VolcanoSmoke");
            field.p_DustStorm = Prefab("p_DustStorm");
            field.p_WaterRiverFalls = Prefab("p_WaterRiverFalls");
            field.p_FiledCaveBranch = CaveBranch();
            field.p_SamonDinosaur = SamonStage();
            field.p_FiledCeiling = Prefab("p_FiledCeiling");
            field.p_FiledCeiling.AddComponent<sCaveCeiling>();
            Mesh("ceiling", field.p_FiledCeiling);
            field.p_CaveFloorEx = Prefab("p_CaveFloorEx");
            field.p_CaveFloorEx.AddComponent<sCaveFloorEx>();
            Render(field.p_CaveFloorEx);
            field.p_FiledBlock = Block();
            field.p_FiledCaveFloor = new GameObject[CaveExcavationParam.CaveNum];
            for (int cave = 0; cave < CaveExcavationParam.CaveNum; cave++) field.p_FiledCaveFloor[cave] = CaveFloor(cave);

            Entrances();
            Obj("EntranceManager").AddComponent<sEntranceManager>();
            GameObject light = Obj("LightManager");
            light.AddComponent<sLightManager>();
            Obj("Directional light", light);
            Obj("EnvSoundManager").AddComponent<sEnvSoundManager>();

            // sFiledManager renames the clone to ParamMan FieldName ("FiledA"), which NavMeshBase
            // and sFishingFloat find with its "field_center"; so the scene itself holds no "FiledA".
            // The root stays at the origin, so each piece's local position is its place in the world.
            GameObject MainField()
            {
                GameObject main = Prefab("p_FiledMain");
                main.AddComponent<sFiledMain>();
                Obj("field_center", main, 28, Main - 1000, -10);
                Mesh("base_navi", Ground(OnMain("base", main, 28, -10, -0.5f), 60, 60));
                Meshes(Obj("fish", main), "fish_00", "fish_01", "fish_02", "fish_03", "fish_04", "fish_05", "fish_06", "fish_07");
                Mesh("fish_sea", main);
                Meshes(Obj("kanban_coll", main), "kanban_coll 1", "kanban_coll1", "kanban_coll2", "kanban_coll3", "kanban_coll4", "kanban_coll5", "kanban_coll6", "kanban_coll7");
                Meshes(Obj("pPlaneShape1_AST", main), "pPlane1");
                Meshes(OnMain("saboten_coll", main, 52, -30), "saboten_coll00", "saboten_coll01");

                // Trees (the insects' spots) are tree_coll0..4; Initialize hides their meshes.
                GameObject trees = Obj("tree_coll", main);
                float[] treeX = { 4, 4, 52, 52, 28 }, treeZ = { -4, -18, -6, -14, 10 };
                for (int i = 0; i < treeX.Length; i++)
                {
                    GameObject tree = Mesh("tree_coll" + i, trees, treeX[i], Main, treeZ[i]);
                    tree.tag = "Tree";
                    Obj("mushi_null", tree, 0, 1.5f, 0);   // within the bear's 2-unit reach
                }

                // Water lies just above the ground so a touch hits it first: the lake, the river
                // winding south to its mouth, each piece where the current of the one before
                // (sFiledMain gives river_01..09 theirs) carries a float, and two sea shores.
                Water(OnMain("ike", main, 43, -21, 0.05f), 6, 4);
                GameObject river = Obj("river", main);
                float[] riverX = { 16, 12.9f, 10, 9.7f, 12.1f, 15.4f, 17.2f, 17.2f, 16.5f }, riverZ = { -4, -5.6f, -7.6f, -11.1f, -13.5f, -12.2f, -15.2f, -18.7f, -22.2f };
                for (int i = 0; i < 9; i++)
                    Water(OnMain("river_0" + (i + 1), river, riverX[i], riverZ[i], 0.05f), 4, 4).AddComponent<sRiverObject>();
                Water(OnMain("umi", main, 6, 6, 0.05f), 10, 8).AddComponent<sSeaObject>();
                Water(OnMain("umi_2", main, 50, 6, 0.05f), 10, 8).AddComponent<sSeaObject>();
                // The waterfall's ambience point is a scene object, not the island's: sEnvSoundManager
                // finds it once and compares its local position with the bear's on every visit.
                OnMain("ike_back", null, 43, -27);
                Render(OnMain("taki_01", main, 43, -28, 3));
                Render(OnMain("kakou", main, 13.4f, -23.8f));
                Render(Obj("could", main));
                // The shores the bear's feet test for the ambience and the fishing camera; on the
                // default layer, which a touch does not take.
                Env(OnMain("env_lake", main, 43, -21), "EnvLake", 16, 14);
                Env(OnMain("env_river", main, 13.5f, -13), "EnvRiver", 16, 26);
                Env(OnMain("env_sea", main, 6, 6), "EnvSea", 14, 12);
                Env(OnMain("env_sea_2", main, 50, 6), "EnvSea", 14, 12);
                Env(OnMain("env_desert", main, 52, -30), "EnvDesert", 10, 8);

                GameObject house = OnMain("house", main, 2, 16, 1.5f);
                house.tag = "House";
                Render(house);
                Box(house, new Vector3(5, 3, 5), "House");
                GameObject area = OnMain("dinosaur_area", main, 28, -9, 0.05f);
                area.tag = "DinosaurArea";
                Box(area, new Vector3(26, 0.1f, 18));

                // Signs by the cave doors (Entrance000..004 for caves A..E): the dinosaur sign when
                // open, the "?" sign and the gate when locked. The gates go a, b, e, d, f.
                GameObject kanban = Obj("kanban_group", main), hatena = Obj("hatena_kanban", main), gates = Obj("gate_group", main);
                string[] gate = { "a", "b", "e", "d", "f" };
                for (int i = 0; i < 5; i++)
                {
                    string x = "abcde".Substring(i, 1);
                    Render(OnMain("kanban_" + x, kanban, MainDoorX(i) + 2, -34, 1));
                    Signboard(OnMain("hatena_kanban_" + x, hatena, MainDoorX(i) + 2, -34, 1));
                    Render(OnMain("gate_obj_" + gate[i], gates, MainDoorX(i), -35, 1));
                }
                return main;
            }

            float MainDoorX(int door) { return 12 + 8 * door; }

            GameObject OnMain(string name, GameObject parent, float x, float z, float h = 0)
            {
                return Obj(name, parent, x, Main + h, z);
            }

            // One junction for all five branches: the passages "a".."e" in a row at the back, each
            // with its sign and level digits, and the door to the main island in front of them, so
            // that the way from it to any passage crosses no other (the camera looks along +z).
            GameObject CaveBranch()
            {
                GameObject branch = Prefab("p_FiledCaveBranch");
                branch.transform.position = branchPos;
                branch.AddComponent<sFiledCaveBranch>();
                GameObject floor = Obj("fllor_loc", branch);
                Ground(Mesh("floor_coll", floor, 0, Floor - 0.5f, 0), 60, 60);
                Mesh("floor", floor);
                Mesh("ceiling", Obj("ceiling_loc", branch));
                Meshes(branch, "tsuika_floor", "taimatsu_L2", "taimatsu_R2", "non_walk_00", "non_walk_03");
                for (int i = 0; i < 5; i++)
                {
                    string x = "abcde".Substring(i, 1);
                    GameObject passage = Obj(x, branch, PassageX(i), Floor, 12);
                    Signboard(Obj("kanban_" + x, passage, 2, 1, -1));
                    Meshes(Obj("moji_" + x, passage, 2, 1.6f, -1), "suuji_0", "suuji_00", "suuji_000");
                }
                return branch;
            }

            float PassageX(int passage) { return -12 + 6 * passage; }

            // Cave room N: the dark caves A (rooms 0-3) keep the floor under "map_a_0N", the others
            // directly under the root; 13 block locators loc_00..loc_12 lie on the floor in rows
            // of 5, 4 and 4 ahead of the bear's start, as the cave camera looks along +x.
            GameObject CaveFloor(int cave)
            {
                GameObject room = Prefab("p_FiledCaveFloor_" + cave.ToString("00"));
                room.AddComponent<sCaveFloor>();
                GameObject loc = Obj("floor_loc", cave < 4 ? Obj("map_a_0" + cave, room) : room);
                Mesh("floor", loc);
                Mesh("hole", loc);
                Ground(Mesh("floor_coll", loc, 5, Floor - 0.5f, -10), 30, 30);
                for (int i = 0; i < CaveExcavationParam.GroundNum; i++)
                    Obj("loc_" + i.ToString("00"), loc, i < 5 ? 4 : i < 9 ? 8 : 12, Floor, i < 5 ? -16 + 3 * i : -14.5f + 3 * ((i - 5) % 4));
                if (cave < 4) Meshes(Obj("taimatsu", room), "non_walk");
                return room;
            }

            // A diggable block: three layers "obj_0" (top, dug first) .. "obj_2", of three pieces each.
            GameObject Block()
            {
                GameObject block = Prefab("p_FiledBlock");
                block.AddComponent<sExcavationObject>().g_BreakParticle = Effect("p_BreakParticle");
                for (int layer = 0; layer < 3; layer++)
                {
                    GameObject group = Obj("obj_" + layer, block, 0, 0.25f + 0.5f * (2 - layer), 0);
                    for (int j = 0; j < 3; j++)
                    {
                        GameObject piece = Mesh("obj_" + j, group, 0, 0, 0.5f * (j - 1));
                        piece.tag = "Excavation";
                        Box(piece, new Vector3(1.5f, 0.5f, 0.5f), "Excavation");
                        piece.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                        piece.AddComponent<sBlockObject>();
                    }
                }
                return block;
            }

            // The stage where a revived dinosaur is summoned, with its four effects: the runes
            // glow on, the star core, guard sphere and sparkles burst once, when the stage says.
            GameObject SamonStage()
            {
                GameObject stage = Prefab("p_SamonDinosaur");
                stage.transform.position = new Vector3(-150f, 0f, 0f);
                sSamonDinosaur samon = stage.AddComponent<sSamonDinosaur>();
                samon.p_EffectDataRune = Prefab("p_EffectDataRune");
                foreach (string part in new[] { "Rune", "RuneSpin", "Circuit" })
                    Obj(part, samon.p_EffectDataRune).AddComponent<ParticleEmitter>().emit = false;
                samon.p_EffectStarCore = Effect("p_EffectStarCore");
                samon.p_EffectGuardSphere = Effect("p_EffectGuardSphere");
                samon.p_EffectSparkels = Effect("p_EffectSparkels");
                foreach (GameObject effect in new[] { samon.p_EffectStarCore, samon.p_EffectGuardSphere, samon.p_EffectSparkels })
                    effect.particleEmitter.emit = false;
                return stage;
            }

            // Entrance000..004: main island doors to branches A..E; 005..009: the branches' doors
            // back; then per branch its doors to the rooms and each room's door back. An entrance's
            // kind, cave and branch describe the field it stands in (GetWarp reads them from the
            // target), its yaw the bear's facing on arrival.
            void Entrances()
            {
                int[] branchDoor = { 10, 18, 26, 34, 40 }, rooms = { 4, 4, 4, 3, 3 }, firstCave = { 0, 4, 8, 12, 15 };
                // Passage of each room: A-C use d, c, b, a; D and E use d, e, a (sFiledCaveBranch signs).
                int[][] passage = { new[] { 3, 2, 1, 0 }, new[] { 3, 2, 1, 0 }, new[] { 3, 2, 1, 0 }, new[] { 3, 4, 0 }, new[] { 3, 4, 0 } };
                for (int b = 0; b < 5; b++)
                {
                    var branch = (sFiledManager.BRANCH_NUMBER)b;
                    Entrance(b, 5 + b, sFiledManager.FILED_KIND.MAIN, -1, sFiledManager.BRANCH_NUMBER.NONE, new Vector3(MainDoorX(b), Main, -36), 0);
                    Entrance(5 + b, b, sFiledManager.FILED_KIND.CAVE_BRANCH, -1, branch, branchPos + new Vector3(0, Floor, 5), 0);
                    for (int r = 0; r < rooms[b]; r++)
                    {
                        int cave = firstCave[b] + r, side = branchDoor[b] + r, back = branchDoor[b] + rooms[b] + r;
                        Entrance(side, back, sFiledManager.FILED_KIND.CAVE_BRANCH, -1, branch,
                            branchPos + new Vector3(PassageX(passage[b][r]), Floor, 12), 180);
                        // 5 units from the bear's start (250, 0.6138, -10) in room 0.
                        Entrance(back, side, sFiledManager.FILED_KIND.CAVE_A_00 + cave, cave, branch,
                            new Vector3(250 + 50 * cave, Floor, -15), 0);
                    }
                }
            }

            void Entrance(int number, int warp, sFiledManager.FILED_KIND kind, int cave, sFiledManager.BRANCH_NUMBER branch, Vector3 pos, float yaw)
            {
                GameObject go = Obj("Entrance" + number.ToString("000"), null, pos.x, pos.y, pos.z);
                go.tag = "Entrance";
                EntranceBase entrance = go.AddComponent<EntranceBase>();
                entrance.m_WarpName = "Entrance" + warp.ToString("000");
                entrance.m_FiledKind = kind;
                entrance.m_CaveNumber = cave;
                entrance.m_BranchNumber = branch;
                entrance.m_PlayerYAngle = yaw;
            }

            GameObject Mesh(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
            {
                GameObject go = Obj(name, parent, x, y, z);
                Render(go);
                return go;
            }

            void Meshes(GameObject parent, params string[] names)
            {
                foreach (string name in names) Mesh(name, parent);
            }

            // Walkable ground: a box 1 unit deep whose top face is the floor.
            GameObject Ground(GameObject go, float x, float z)
            {
                go.tag = "Filed";
                Box(go, new Vector3(x, 1, z), "Filed");
                return go;
            }

            GameObject Water(GameObject go, float x, float z)
            {
                go.tag = "River";
                Render(go);
                Box(go, new Vector3(x, 0.1f, z), "River");
                return go;
            }

            void Env(GameObject go, string tag, float x, float z)
            {
                go.tag = tag;
                Box(go, new Vector3(x, 0.1f, z));
            }

            void Signboard(GameObject go)
            {
                go.tag = "Signboard";
                Render(go);
                Box(go, new Vector3(1.5f, 1, 0.2f), "Signboard");
            }
        }
    }
}
