/*
 * Serializable type with no fields; PlayerClubContainer holds one in its attendence field.
 */
using UnityEngine;
using System;

[Serializable]
public class AttendenceContainer
{
}
