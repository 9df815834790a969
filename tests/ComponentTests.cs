/*
 * Checks components such as SFrameAnimation, ButtonAnim, SCameraTransparent and SMeshMergeManager
 * against the engine imitation under stubs. Most tests build a small object tree, add the
 * component under test, call Game.Frames between steps and assert on positions, active flags,
 * materials, meshes or counts. Objects made with the public GameObject constructor join StandIn's
 * scene list, so the stub's Start, Update and coroutines reach their behaviours. A component added
 * to an inactive object gets Awake and OnEnable only when the object is activated, which several
 * tests use to set fields first.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using BraneZo;
using Dfnh;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The maker's components, each on the few objects a scene would hold for it.</summary>
    public class ComponentTests
    {
        public ComponentTests()
        {
            // xUnit makes a new instance for every test, so each test starts on an empty scene
            // with no pending destroys or coroutines.
            StandIn.Reset();
        }

        /// <summary>
        /// SetParent with worldPositionStays false leaves the local position as it is, so a
        /// position set afterwards is relative to the parent.
        /// </summary>
        static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        [Fact]
        public void SceneLoadCallsBackOnceLoaded()
        {
            int loaded = 0;
            // The stub's AsyncOperation always reports progress 1, so two frames must be enough
            // for the callback, and it must run exactly once.
            SSceneManager.LoadSceneAsync("Main", () => loaded++);
            Game.Frames(2);
            Assert.Equal(1, loaded);
        }

        [Fact]
        public void ShowFpsMeasuresFramesOverItsWindow()
        {
            ShowFPS.Init();
            ShowFPS fps = CommonSingleton.Instance.GetComponent<ShowFPS>();
            Game.Frames(16);
            // m_FPS is private, so it is read by reflection; precision 2 rounds both values to two
            // decimals, so the measured rate has to round to 30.00.
            Assert.Equal(30, (float)typeof(ShowFPS).GetField("m_FPS", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fps), 2);
        }

        [Fact]
        public void FrameAnimationShowsOneImageAtATimeInTurn()
        {
            GameObject root = new GameObject("Anim");
            GameObject[] frames = Enumerable.Range(0, 3).Select(i => Child(root, "F" + i)).ToArray();
            foreach (GameObject f in frames)
            {
                f.AddComponent<Image>();
            }
            root.AddComponent<SFrameAnimation>();

            // Single throws when no frame or more than one frame is active, so every check also
            // proves that only one image shows.
            int Shown() => System.Array.IndexOf(frames, frames.Single(f => f.activeSelf));
            Game.Frames(1);
            Assert.Equal(0, Shown());
            // Frames add up: the checks fall after 1, then 16, then 46 frames in all.
            Game.Frames(15);
            Assert.Equal(1, Shown());
            Game.Frames(30);
            Assert.Equal(0, Shown());
        }

        [Fact]
        public void ButtonAnimMovesItsImageWhileHeld()
        {
            GameObject button = new GameObject("Btn");
            Image image = Child(button, "Img").AddComponent<Image>();
            image.transform.localPosition = new Vector3(0, 5, 0);
            ButtonAnim anim = button.AddComponent<ButtonAnim>();
            anim.MoveImg = image;
            anim.TargetPosition = new Vector3(0, -5, 0);
            // One frame lets the stub call Start before the presses.
            Game.Frames(1);

            // The stub's GetComponent tests each component with "is T", so an interface type finds
            // ButtonAnim; the event data is null.
            button.GetComponent<IPointerDownHandler>().OnPointerDown(null);
            Assert.Equal(-5, image.transform.localPosition.y);
            button.GetComponent<IPointerUpHandler>().OnPointerUp(null);
            // Pointer-up must bring back the 5 set before ButtonAnim was added.
            Assert.Equal(5, image.transform.localPosition.y);
        }

        [Fact]
        public void BangScreenAdaptiveMovesOnlyOnLongScreens()
        {
            GameObject top = new GameObject("Top");
            try
            {
                Screen.width = 1125;
                Screen.height = 2436;
                top.AddComponent<SBangScreenAdaptive>();
                Game.Frames(1);
                // At 1125x2436, a ratio of about 2.17, the object must move down by 96 scaled by
                // 1080/1125 = 0.96, which is -92.16, checked to three decimals.
                Assert.Equal(-1080f / 1125 * 96, top.transform.localPosition.y, 3);

                Screen.width = 1080;
                Screen.height = 1920;
                GameObject other = new GameObject("Other");
                other.AddComponent<SBangScreenAdaptive>();
                Game.Frames(1);
                // At 1080x1920, a ratio of about 1.78, the object must stay at 0.
                Assert.Equal(0, other.transform.localPosition.y);
            }
            finally
            {
                // Screen is static and shared by all tests, so its default size is restored even
                // when an assert fails.
                Screen.width = 1080;
                Screen.height = 1920;
            }
        }

        [Fact]
        public void CameraTransparentFadesWhatStaysInItsTriggerAndRestoresIt()
        {
            GameObject player = new GameObject("Player");
            GameObject camera = Child(player, "Camera");
            camera.transform.localPosition = new Vector3(0, 5, -10);
            camera.AddComponent<SCameraTransparent>();
            GameObject wall = new GameObject("Wall");
            Material mat = new Material { name = "wall" };
            wall.AddComponent<MeshRenderer>().sharedMaterials = new[] { mat };
            BoxCollider collider = wall.AddComponent<BoxCollider>();
            Game.Frames(1);
            Assert.True(camera.GetComponent<BoxCollider>().isTrigger);

            // No physics runs, so the trigger message is sent by hand; SendMessage calls
            // OnTriggerStay on every component that has it.
            camera.SendMessage("OnTriggerStay", collider);
            // Color32 turns into Color by dividing each channel by 255.
            Assert.Equal((Color)new Color32(112, 124, 174, 61), mat.color);
            Assert.Equal("Legacy Shaders/Transparent/Diffuse", mat.shader.name);
            camera.SendMessage("OnTriggerExit", collider);
            Assert.Equal(Color.white, mat.color);
            Assert.Equal("Mobile/Diffuse", mat.shader.name);
        }

        [Fact]
        public void FontReplaceSetsTheFontOfEveryTextBelow()
        {
            GameObject root = new GameObject("Ui");
            GameObject label = Child(root, "Label");
            Text[] texts = { label.AddComponent<Text>(), Child(label, "Inner").AddComponent<Text>() };
            SFontReplace replace = root.AddComponent<SFontReplace>();
            replace.TmpFont = new Font { name = "Round" };

            // Replace is called directly, with no frame, so no frame callback is needed for the
            // fonts to change.
            replace.Replace();
            Assert.All(texts, t => Assert.Same(replace.TmpFont, t.font));
        }

        [Fact]
        public void MeshMergeGroupsByMaterialName_MergesAllInOne_AndSaves()
        {
            GameObject house = new GameObject("House");
            // The house stays inactive while parts and the merger are added, so the merger's Awake
            // and OnEnable run only at the SetActive(true) below, after TrParent is set.
            house.SetActive(false);
            foreach (var (mat, vertices) in new[] { ("wood", 10), ("stone", 5), ("wood", 20) })
            {
                GameObject part = Child(house, mat);
                part.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertexCount = vertices };
                part.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material { name = mat } };
            }
            SMeshMergeManager merge = house.AddComponent<SMeshMergeManager>();
            GameObject merged = new GameObject("Merged");
            merge.TrParent = merged.transform;
            house.SetActive(true);

            Assert.False(house.activeSelf);
            Transform copy = merged.transform.GetChild(0);
            // Parts are grouped by material name in order of first appearance: the two wood parts
            // give 10 + 20 = 30 vertices, and stone gives 5.
            Assert.Equal(new[] { "wood_0:30", "stone_0:5" },
                Enumerable.Range(0, copy.childCount).Select(i => copy.GetChild(i))
                    .Select(t => t.name + ":" + t.GetComponent<MeshFilter>().sharedMesh.vertexCount));

            // The merge left the house inactive, so it is activated again before the all-materials
            // combine.
            house.SetActive(true);
            merge.MulityMaterialsCombine();
            Transform all = merged.transform.GetChild(1).GetChild(0);
            // The all-in-one mesh holds every part, 10 + 5 + 20 = 35 vertices, and keeps one
            // material per part.
            Assert.Equal(35, all.GetComponent<MeshFilter>().sharedMesh.vertexCount);
            Assert.Equal(3, all.GetComponent<MeshRenderer>().sharedMaterials.Length);

            // No chunk goes past the 16-bit index limit.
            MeshFilter[] large = { new GameObject("A").AddComponent<MeshFilter>(), new GameObject("B").AddComponent<MeshFilter>() };
            large[0].sharedMesh = new Mesh { vertexCount = 60000 };
            large[1].sharedMesh = new Mesh { vertexCount = 6000 };
            Transform big = new GameObject("Big").transform;
            // Together 60000 + 6000 = 66000 vertices pass 65535, so the two meshes must stay in
            // separate chunks.
            merge.CombineMesh(big, large.ToList(), new[] { new Material { name = "big" } });
            Assert.Equal(new[] { 60000, 6000 },
                Enumerable.Range(0, big.childCount).Select(i => big.GetChild(i).GetComponent<MeshFilter>().sharedMesh.vertexCount));

            // Application.dataPath is pointed at a temporary folder so the saved model.fbx lands
            // there.
            Application.dataPath = Path.Combine(Path.GetTempPath(), "DfnhTests", "data");
            merge.SaveFbx("mesh");
            Assert.True(new FileInfo(Path.Combine(Application.dataPath, "model.fbx")).Length > 0);
        }

        [Fact]
        public void AddBoxColliderGivesTheObjectOneColliderAndLeavesTheChildrenBare()
        {
            GameObject block = new GameObject("Block");
            Child(block, "A");
            Child(block, "B");
            block.AddComponent<AddBoxCollider>();
            Game.Frames(1);

            // GetComponentsInChildren includes the block itself, and GetComponent on a
            // non-placeholder gives null when nothing matches, so the one collider must sit on the
            // block.
            Assert.Single(block.GetComponentsInChildren<BoxCollider>());
            Assert.NotNull(block.GetComponent<BoxCollider>());
        }

        [Fact]
        public void CoinAnimationFliesTenCoinsToTheTarget()
        {
            GameObject target = new GameObject("Target");
            target.transform.localPosition = new Vector3(0, 100, 0);
            GameObject coins = new GameObject("Coins");
            // The coins are inactive while CoinScreenAnim gets its target, so its Awake and
            // OnEnable see TrTarget set.
            coins.SetActive(false);
            GameObject[] coin = Enumerable.Range(0, 10).Select(i => Child(coins, "Coin" + i)).ToArray();
            coins.AddComponent<CoinScreenAnim>().TrTarget = target.transform;
            coins.SetActive(true);
            Assert.All(coin, c => Assert.True(c.activeSelf));

            Game.Frames(15);
            // The coins start at the world origin under a parent at the origin, so any x other
            // than 0 shows that a coin has moved.
            Assert.Contains(coin, c => c.transform.position.x != 0);
            Game.Frames(45);
            Assert.All(coin, c => Assert.False(c.activeSelf));
            // The target has no parent, so its local y of 100 is also its world y.
            Assert.All(coin, c => Assert.Equal(100, c.transform.position.y));
        }
    }
}
