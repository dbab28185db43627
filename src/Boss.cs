/*
 * Keeps the level manager's currentBosses list in step with enabled bosses, and asks it to check
 * for remaining bosses whenever one is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;

public class Boss : MonoBehaviour
{
    private void OnEnable()
    {
        Debug.Log("Boss Spawned");
        LevelManager.Instance.currentBosses.Add(this);
    }

    private void OnDisable()
    {
        Debug.Log("Boss Defeated");
        LevelManager.Instance.currentBosses.Remove(this);
        // Called after the removal, so the check no longer counts this boss.
        LevelManager.Instance.CheckIfAllBossesDefeated();
    }
}
