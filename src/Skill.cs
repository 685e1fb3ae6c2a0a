using Core.Util.Entity;

namespace DragonWarrior2.DataObject
{
    public class Skill
    {
        public CoreSkill coreSkill;
    }
}
