/*
 * SetCanPay stores a static flag; HaveProduct and BuyProduct return false for every name, and
 * GetProductData does nothing.
 */
using UnityEngine;

public class IAPManager : MonoBehaviour {
    static string[] ProductIdentifiers;
    private static bool bInit;

    public static bool CanPay;
    public static void SetCanPay(bool canPay)
    {
        CanPay = canPay;
    }
    public static void GetProductData()
    {
        
    }
    public static bool HaveProduct(string name)
    {
        return false;
    }

    public static bool BuyProduct(string name)
    {
        return false;
    }
}
