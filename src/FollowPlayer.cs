/*
 * Keeps this object at its starting offset from the player, with x clamped between minX and maxX,
 * and stops following once the game is over.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public GameObject player;
    public float maxX;
    public float minX;
    Vector3 offset;

    void Start()
    {
        offset = transform.position - player.transform.position;
    }

    void LateUpdate()
    {
        if (!FindObjectOfType<GameMaster>().isGameOver)
        {
            Vector3 playerPosition =  player.transform.position + offset;
            if (playerPosition.x > maxX) playerPosition.x = maxX;
            else if (playerPosition.x < minX) playerPosition.x = minX;

            // Height stays at zero whatever the player's y.
            playerPosition.y = 0f;
            transform.position = playerPosition;
        }
    }
}
