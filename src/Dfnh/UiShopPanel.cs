using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BraneZo;
using BraneZo.UI;
using Dfnh;

namespace Assets.Code.UI.UIShop
{
    /// <summary>
    /// Skins (Skin_0 to Skin_10) and tofu (Doufu_0 to Doufu_9): an unlocked one is selected, a
    /// locked one is bought for 100 coins and selected, and one that cannot be paid for is left.
    /// </summary>
    public class UiShopPanel : UiPanel
    {
        public const int Price = 100;
        public Text CoinLab;

        protected override void Awake()
        {
            base.Awake();
            CoinLab = gameObject.GetTextByName("Lab_Coin");
            CoinLab.text = CommonDate.UserData.Coin.ToString();
        }

        public override void BtnClick(GameObject btn)
        {
            base.BtnClick(btn);
            Log.Debug(btn.name);
            SSoundManager.PlayOnce(ClipsManager.BtnClip);
            UserData data = CommonDate.UserData;
            if (btn.name.StartsWith("Skin_"))
            {
                int id = int.Parse(btn.name.Substring("Skin_".Length));
                Select(data.NnLockSkins, id, CommonDate.SkinMax, () =>
                {
                    data.CurSkinId = id;
                    SceneMgr.Instance.ChangeRole(id);
                });
            }
            else if (btn.name.StartsWith("Doufu_"))
            {
                int id = int.Parse(btn.name.Substring("Doufu_".Length));
                Select(data.NnLockToufus, id, CommonDate.DoufuMax, () =>
                {
                    data.CurToufuId = id;
                    SceneMgr.Instance.ChangeDoufu(id);
                });
            }
            else if (btn.name == "Btn_Close")
            {
                ParentPanel.GetChildPanel<UiMenuPanel>().Show();
                CloseImmediate();
            }
        }

        /// <summary>
        /// Buys the item first when it is locked and the coins reach the price, then selects it.
        /// </summary>
        private void Select(List<int> unlocked, int id, int max, Action select)
        {
            if (id >= max)
            {
                return;
            }
            if (!unlocked.Contains(id))
            {
                if (CommonDate.UserData.Coin < Price)
                {
                    return;
                }
                CommonDate.UserData.Coin -= Price;
                unlocked.Add(id);
                CoinLab.text = CommonDate.UserData.Coin.ToString();
            }
            select();
        }
    }
}
