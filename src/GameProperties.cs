/*
 * Declares armor and attack categories and a static table of damage multipliers for each pairing;
 * Start adds one entry, light armor hit by pierce attacks ×2.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameProperties : MonoBehaviour {

    //攻击
    public enum EArmorType
    {
        ART_Light = 0,
        ART_Medium,
        ART_Heavy,
        ART_Fortified,
        ART_Hero,
        ART_Unarmored,
    }

    public enum EAttackType
    {
        ATT_Chaos = 0,
        ATT_Hero,
        ATT_Normal,
        ATT_Pierce,
        ATT_Siege,
        ATT_Spells
    }

    public struct SArmorAttackMultiplier
    {
        public EArmorType ArmorType;
        public EAttackType AttackType;
        public float Multiplier;
    };

    /// <summary>
    /// The list is static, so each GameProperties that starts appends another copy of that entry;
    /// nothing here clears it.
    /// </summary>
    public static List<SArmorAttackMultiplier> ArmorAttackMatrix = new List<SArmorAttackMultiplier>();

    // Use this for initialization
    void Start()
    {
        SArmorAttackMultiplier a;
        a.ArmorType = EArmorType.ART_Light;
        a.AttackType = EAttackType.ATT_Pierce;
        a.Multiplier = 2.0f;
        ArmorAttackMatrix.Add(a);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
