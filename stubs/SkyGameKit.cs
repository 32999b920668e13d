// A small working replacement of the SkyGameKit game kit: singletons, the player's parts, waves,
// the level's results and Delay. Only the members that the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SkyGameKit
{
    /// <summary>Instance is the scene's one.</summary>
    public class SgkSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;
        public static T Instance => instance == null ? instance = FindObjectOfType<T>() : instance;
    }

    /// <summary>Instance is made on first use and kept across scene loads.</summary>
    public class PersistentSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    DontDestroyOnLoad(instance);
                }
                return instance;
            }
        }
    }

    public class QuickAccess
    {
        public static Player Player => UnityEngine.Object.FindObjectOfType<Player>();
    }

    public class Player : MonoBehaviour
    {
        public Attack Attack = new Attack();
        public Health Health = new Health();
        public Move Move = new Move();
        public State State = new State();

        void Start()
        {
            Health.CurrentHP = Health.maxHP;
        }
    }

    public class Attack
    {
        public event Action<string> onUseSkill;
        public event Action<int> onBulletLevelChange;
        public bool LockShot;
        int bulletLevel;

        public int BulletLevel
        {
            get => bulletLevel;
            set
            {
                int change = value - bulletLevel;
                bulletLevel = value;
                onBulletLevelChange?.Invoke(change);
            }
        }

        public void UseSkill(string skillName) => onUseSkill?.Invoke(skillName);
    }

    public class Health
    {
        public event Action<int> onCurrentHPChange;
        public int maxHP = 100;
        int currentHP;

        public int CurrentHP
        {
            get => currentHP;
            set
            {
                int change = value - currentHP;
                currentHP = value;
                onCurrentHPChange?.Invoke(change);
            }
        }
    }

    public class Move
    {
        public bool LockMove;
    }

    public class State
    {
        /// <summary>The seconds a power-up lasts.</summary>
        public float itemActiveTime = 10;
    }

    public class WaveManager : MonoBehaviour
    {
        public virtual void StartWave() { }
    }

    /// <summary>The results of the level just played.</summary>
    public class LevelManagerCore
    {
        public static int Score;
        public static Dictionary<string, int> enemyKilled = new Dictionary<string, int>();
        public static Dictionary<string, int> enemySpawned = new Dictionary<string, int>();
    }

    public static class MonoBehaviourExtension
    {
        /// <summary>Runs the action that many scaled seconds later, on that behaviour.</summary>
        public static void Delay(this MonoBehaviour behaviour, float seconds, Action action)
        {
            behaviour.StartCoroutine(DelayRoutine(seconds, action));
        }

        static IEnumerator DelayRoutine(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }
    }
}
