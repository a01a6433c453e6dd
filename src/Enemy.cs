using UnityEngine;

public class Enemy : MonoBehaviour
{
    public delegate void EnemyKilled(GameObject enemy);
    /// <summary>
    /// Null until a handler is assigned; invokers pass the enemy's GameObject.
    /// </summary>
    public EnemyKilled enemyKilled;
}
