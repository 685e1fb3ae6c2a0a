using System.Collections.Generic;
using UnityEngine;

public class FormVIP : MonoBehaviour
{
    // One tier a VIP level, from level 1 up.
    public List<VipClass> lst_VipClass;
}

public class VipClass
{
    public List<VipBenefit> lstBenefits = new List<VipBenefit>();
}

public class VipBenefit
{
    // 0 gold, 1 beans, 2 one free remove, 4 gems.
    public int typeBenefit;
    public int valueGift;
}
