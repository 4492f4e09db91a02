/*
 * Serializable player card record: identity, club index, face type, names, card year and type,
 * birth, country, role, and short stat values for play skills, role values, popularity and base
 * deposit.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerContainer
{
	public short 		Idx;
	public short 		ClubIdx;
    public short        FaceType;
	public string		Nickname;
	public string		Fullname;
	public short		CardYear;
    public short        CardType;
	public string		Birth;
    public string       Country;
    public short        Role;
    public short        CSValue;
    public short        PositioningValue;
    public short        ReactionVelocityValue;
    public short        MentalValue;
    public short        HealthValue;
    public short        RoleVal1;
    public short        RoleVal2;
    public short        RoleVal3;
    public short        RoleVal4;
    public short        PopValue;
    public short        BasicDeposit;
}
