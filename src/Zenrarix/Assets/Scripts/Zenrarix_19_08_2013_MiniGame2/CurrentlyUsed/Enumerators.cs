/*
 * Enumerations for bonus kinds and the outcome state of a round.
 */
using System;

[Serializable]
public enum BonusType
{
	KillAllEnemies,
	RemovePenalty,
	FreezeEveryone
}

[Serializable]
public enum GameStates
{ 
	Ingame,
	Win,
	Lose
}
