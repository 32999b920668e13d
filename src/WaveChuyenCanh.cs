/*
 * A wave that, when started, stops the cloud pool. After 3 seconds it locks player movement and
 * shooting, stops wingman fire, hides the skill button and calls UIManager.ShowChuyenCanh.
 */
using SkyGameKit;
using UnityEngine;
using QuickAccess = SkyGameKit.QuickAccess;

public class WaveChuyenCanh : WaveManager
{
    public override void StartWave()
    {
        PoolCloud.Instance.onStop = true;
        this.Delay(3, () =>
        {
            QuickAccess.Player.Move.LockMove = true;
            QuickAccess.Player.Attack.LockShot = true;
            Wingman.Instance.LockShot();
            GameplayUI.Instance.skillButton.gameObject.SetActive(false);
            UIManager.Instance.ShowChuyenCanh();
        });
    }
}
