/*
 * Serializable coach card record: index, full name, card year, grade and four short effect values
 * tied to the club or its players.
 */
using UnityEngine;
using System;

[Serializable]
public class CoachContainer
{
	public short		Idx;
	public string		FullName;
	public int			CardYear;
	public short		Grade;
	public short		ClubExpEffectValue;
	public short		ClubGoldEffectValue;
	public short		ClubPlayerExpEffectValue;
    public short        ClubPlayerEffectValue;
}
