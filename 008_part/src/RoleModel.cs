/*
 * Plain data record for one role: two ids, name, skill, description and five attribute strings,
 * with no behaviour.
 */
using System;
using UnityEngine;

public class RoleModel
{
    public int ID;
    public int payConfigId;
    public String name;
    public String skill;
    public String description;
    public String attr1;
    public String attr2;
    public String attr3;
    public String attr4;
    public String attr5;
}
