/*
 * Holds the four skill buttons that Scene.Build wires from buttons 3, 4, 6 and 7.
 */
using UnityEngine;

public class ButtonManager : MonoBehaviour
{
    public ButtonSkill btn_Transform;
    public ButtonSkill btn_SpecialSkill_2;
    public ButtonSkill btn_SpecialFinal;
    public ButtonSkill btn_SkillMulti;
}
