/*
 * Shows two effect objects in response to player events: giatSet on each skill use, and nhay when
 * HP changes by less than -1. Each one is activated only if it is not already active, then hidden
 * 1.1 s later through Delay.
 */
using SkyGameKit;
using QuickAccess = SkyGameKit.QuickAccess;
using UnityEngine;

public class GameEffect : MonoBehaviour
{
        public GameObject giatSet;
        public GameObject nhay;
        void Start()
        {
                QuickAccess.Player.Attack.onUseSkill += (x) =>
                {
                        if (!giatSet.activeInHierarchy)
                        {
                                giatSet.SetActive(true);
                                this.Delay(1.1f, () => giatSet.SetActive(false));
                        }
                };

                QuickAccess.Player.Health.onCurrentHPChange += (hpChange) =>
                {
                        // Only values below -1 trigger the effect, so changes of -1, 0 or any
                        // positive amount are ignored.
                        if (hpChange < -1 && !nhay.activeInHierarchy)
                        {
                                nhay.SetActive(true);
                                this.Delay(1.1f, () => nhay.SetActive(false));
                        }
                };
        }
}
