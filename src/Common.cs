/*
 * Named skill kinds and skill indexes.
 */
namespace DragonWarrior2
{
    public class Common
    {
        public enum SKILLHERO
        {
            /// <summary>
            /// The rest count on from 1, so TRANSFORM is 6 and ATK_DAC_BIET_DONG_BON is 7.
            /// </summary>
            TU = 1,
            ATK_CHUONG,
            ATK_NHANH,
            ATK_DAC_BIET,
            ATK_MELEE,
            TRANSFORM,
            ATK_DAC_BIET_DONG_BON
        }

        public enum INDEX_SKILL
        {
            ATTACK_SKILL_FINAL_TU = 5
        }
    }
}
