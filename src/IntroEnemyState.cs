/*
 * Entry state of an enemy, held in AbsStateEnemyController.introState. Nothing in the game assigns
 * or enters it; it keeps the base state's behaviour (StartState and EndState switch isStartState).
 */
using UnityEngine;
public class IntroEnemyState : AbsEnemyState
{
}
