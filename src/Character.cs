using System.Collections.Generic;
using UnityEngine;

namespace DragonWarrior2.DataObject
{
    public class Character
    {
        public int id;
        public List<Skill> lstSkill;
        // The player prefab of each form: 0 at the start, 1 after the kid's first transform.
        public List<GameObject> lstPrefab;
    }
}
