/*
 * Declares PkData as a class with no members.
 */
using UnityEngine;

public class PkData  
{
}
