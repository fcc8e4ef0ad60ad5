using UnityEngine;

public class EnterHome : MonoBehaviour
{
    public GameObject _GameMaster;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        // check if the collider has the tag "Player"
        if (collider.CompareTag("Player"))
        {
            PlayerHandler playerHandler = collider.GetComponent<PlayerHandler>();
            GameMaster gameMaster = _GameMaster.GetComponent<GameMaster>();

            // Check if the player is carrying any item
            GameObject attachedItem = playerHandler.itemCarryed;

            // When the player carries nothing, entering home changes nothing.
            if (attachedItem != null)
            {
                // Loop through the list of all possible items to find the correct one
                foreach (GameObject item in gameMaster.homeItems)
                {
                    // If the item corresponds to the item the player is carrying
                    if (item.GetComponent<SpriteRenderer>().name == attachedItem.GetComponent<SpriteRenderer>().name)
                    {
                        // Detach the item and place it at the home
                        playerHandler.DetachItem();
                        item.SetActive(true);
                    }
                }
            }
        }
    }
}
