/*
 * Ends the game: EndGame sets isGameOver, moves the camera to homeLocation and destroys the
 * player, then after five seconds shows the end image and the restart button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameMaster : MonoBehaviour
{
    public GameObject player;
    public List<GameObject> homeItems;
    public List<GameObject> foundItems;

    public Vector3 homeLocation;
    public float cameraSpeed;
    public bool isGameOver = false;

    public Text credits1;
    public Text credits2;
    public GameObject endImage;
    public GameObject restartButton;

    public void restartGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    //Move the camera to the home base location
    public void EndGame()
    {
        // FollowPlayer reads this flag, so it stops moving the camera away from homeLocation.
        isGameOver = true;
        Camera.main.transform.position = homeLocation;
        Destroy(player);

        StartCoroutine(Waiter());
    }

    IEnumerator Waiter()
    {
        yield return new WaitForSeconds(5f);
        endImage.SetActive(true);
        restartButton.SetActive(true);
    }
}
