/*
 * Keeps a single moving prop for the girl to land on. Each spawn destroys the previous prop, picks
 * a side at random, builds the left or right prefab with the current doufu model inside it, and
 * sets the animation speed from SceneMgr.Cnt. FinishHandler is the entry point for the next spawn
 * after a landing or a revive.
 */
using UnityEngine;
using BraneZo;

namespace Dfnh
{
    public class CreateProps : MonoBehaviour
    {
        public GameObject Prop_R;
        public GameObject Prop_L;
        public int Dir = 1;

        public GameObject PropObj;
        public Prop Prop;

        void Awake()
        {
            Prop_R = SResources.Load<GameObject>("Prop/Prop_R");
            Prop_L = SResources.Load<GameObject>("Prop/Prop_L");
        }

        void Update()
        {
        }

        public void SpawerProp()
        {
            // Once the game is over, the spawner deactivates itself instead of spawning; GameStart
            // turns it back on.
            if (CommonDate.GameOver)
            {
                this.gameObject.SetActive(false);
                return;
            }

            if (PropObj != null)
            {
                Destroy(PropObj);
                PropObj = null;
            }

            // Odd rolls (1, 3, 5, 7, 9) pick the right prefab starting at x = -720, and even rolls
            // pick the left prefab at x = 720, each with a chance of one half.
            int roll = Random.Range(0, 10);
            if (roll % 2 == 1)
            {
                Dir = 1;
                PropObj = Prop_R.CreateLocalChildByPrefab(this.gameObject);
                PropObj.GetChildByName("TrProp").ClearAllChild();
                GameObject propObj = SResources.Load<GameObject>("Doufu/doufu_" + CommonDate.UserData.CurToufuId)
                    .CreateLocalChildByPrefab(PropObj.GetChildByName("TrProp"));
                propObj
                    .GetChildByName("Text")
                    .gameObject.SetActive(false);
                propObj.AddComponent<Doufu>().Dir = 1;
                PropObj.transform.localPosition = new Vector3(-720, -208, 0);
                Prop = PropObj.AddComponent<Prop>();
            }
            else
            {
                Dir = -1;
                PropObj = Prop_L.CreateLocalChildByPrefab(this.gameObject);
                PropObj.GetChildByName("TrProp").ClearAllChild();
                GameObject propObj = SResources.Load<GameObject>("Doufu/doufu_" + CommonDate.UserData.CurToufuId)
                    .CreateLocalChildByPrefab(PropObj.GetChildByName("TrProp"));
                propObj.GetChildByName("Text")
                    .gameObject.SetActive(false);
                propObj.AddComponent<Doufu>().Dir = -1;
                PropObj.transform.localPosition = new Vector3(720, -208, 0);
                Prop = PropObj.AddComponent<Prop>();
            }

            // The speed step c is Cnt / 10 capped at 5, and the speed is 0.5 plus 0.1 times a
            // random integer from 0 to c. For example, Cnt 23 gives c = 2 and a speed of 0.5, 0.6
            // or 0.7; from Cnt 50 up the speed spans 0.5 to 1.0.
            int c = SceneMgr.Instance.Cnt / 10;
            if (c > 5)
            {
                c = 5;
            }

            Prop.Anim.speed = Random.Range(0, c + 1) * 0.1f + 0.5f;
        }

        public void FinishHandler()
        {
            Prop.transform.DOKill();
            SpawerProp();
        }
    }
}
