/*
 * Stores a hair unlock level and id, each with a digest from MD5Ex.encrypt; setters refresh the
 * digest, and getters recompute it and throw on a mismatch, so edits that bypass a setter surface
 * on the next read.
 */
using System;
using UnityEngine;
using Core.Kernel.Cipher;

public class CharacterUnlockHair
{
    private int _CharacterUnlockHairUnlockLevel;
    public int unlockLevel
    {
        get
        {
            // Recomputed on every read, so each access costs one MD5Ex.encrypt call.
            if (!_md5_CharacterUnlockHairUnlockLevel.Equals(MD5Ex.encrypt(_CharacterUnlockHairUnlockLevel)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _CharacterUnlockHairUnlockLevel;
        }
        set
        {
            _CharacterUnlockHairUnlockLevel = value;
            // The digest is written after the field so it matches the new value.
            _md5_CharacterUnlockHairUnlockLevel = MD5Ex.encrypt(_CharacterUnlockHairUnlockLevel);
        }
    }

    private string _CharacterUnlockHairUnlockId;
    public string unlockId
    {
        get
        {
            if (!_md5_CharacterUnlockHairUnlockId.Equals(MD5Ex.encrypt(_CharacterUnlockHairUnlockId)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _CharacterUnlockHairUnlockId;
        }
        set
        {
            _CharacterUnlockHairUnlockId = value;
            _md5_CharacterUnlockHairUnlockId = MD5Ex.encrypt(_CharacterUnlockHairUnlockId);
        }
    }

    /// <summary>
    /// Digests are written only by the setters.
    /// </summary>
    private string _md5_CharacterUnlockHairUnlockLevel = "";
    private string _md5_CharacterUnlockHairUnlockId = "";
}
