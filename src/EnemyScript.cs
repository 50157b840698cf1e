using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    public bool _Edead;     // Set when the player kills this enemy
}
