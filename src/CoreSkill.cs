/*
 * Settings for one skill launch; countAction and multimana start at 1, the rest at zero or false.
 */
using UnityEngine;

namespace Core.Util.Entity
{
    public class CoreSkill
    {
        public Vector3 posEnd;
        public float timeDelay;
        public float timeDir;
        public int countAction = 1;
        public float dame;
        public bool canMove;
        public float multimana = 1;
    }
}
