using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour {

    [SerializeField] private string VipProductId = "vip_member";

    /// <summary>
    /// Only a paid purchase makes the player a VIP member; MenuManager then disables the VIP button.
    /// </summary>
    public void OnBuyProduct()
    {
        Store.Buy(VipProductId, (bool paid) =>
        {
            if (paid)
            {
                PlayerPrefs.SetInt("vipMember", 1);
            }
        });
    }
}
