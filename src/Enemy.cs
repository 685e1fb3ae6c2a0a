/*
 * Holds an enemy's skills; the list starts empty rather than null.
 */
using System.Collections.Generic;
using DragonWarrior2.DataObject;

public class Enemy
{
    public List<Skill> lstSkill = new List<Skill>();
}
