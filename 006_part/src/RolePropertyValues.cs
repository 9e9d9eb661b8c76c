/*
 * Plain holder of five public float fields for role stat values.
 */
using UnityEngine;

public class RolePropertyValues {
   public float attackForce;
   public float criticalRate, criticalDamage;
   public float propTimeAdd;
   public float coidAdd;
}
