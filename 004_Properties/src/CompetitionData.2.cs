/*
 * Declares a callback type that receives a CompetitionData instance when invoked.
 */
using UnityEngine;

public delegate void GetCompetitionDataCallback(CompetitionData data);
