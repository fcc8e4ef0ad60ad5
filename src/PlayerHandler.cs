/*
 * Moves the player with the Horizontal and Vertical axes inside a clamped rectangle and carries
 * one Pickable item at a time by parenting it to the player. Each picked item is also added to the
 * game master's found list. Touching the Boat activates the home items whose sprites match the
 * carried children, then destroys those children.
 */
using UnityEngine;

public class PlayerHandler : MonoBehaviour
{
    public GameObject _GameMaster;

    // Speed of player object
    public float _playerSpeed = 10;

    public float maxY;
    public float minY;
    public float maxX;
    public float minX;

    public GameObject[] itemsCarryied;
    public GameObject itemCarryed;
    bool isCarryingAnItem;

    GameMaster gameMasterScript;

    // Use this for initialization
    void Start()
    {
        gameMasterScript = _GameMaster.GetComponent<GameMaster>();
        isCarryingAnItem = false;
    }

    void FixedUpdate()
    {
        PlayerMovements();
    }

    void PlayerMovements()
    {
        float horizontalMove = Input.GetAxis("Horizontal");
        float verticalMove = Input.GetAxis("Vertical");

        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the speed is in units
        // per second.
        Vector3 horizontalMovement = Vector3.right * horizontalMove * _playerSpeed * Time.deltaTime;
        Vector3 verticalMovement = Vector3.up * verticalMove * _playerSpeed * Time.deltaTime;

        transform.Translate(horizontalMovement);
        transform.Translate(verticalMovement);

        if (transform.position.y > maxY)
        {
            // Clamping also resets z to zero.
            transform.position = new Vector3(transform.position.x, maxY, 0);
        }
        else if (transform.position.y < minY)
        {
            transform.position = new Vector3(transform.position.x, minY, 0);
        }

        if (transform.position.x > maxX)
        {
            transform.position = new Vector3(maxX, transform.position.y, 0);
        }
        else if (transform.position.x < minX)
        {
            transform.position = new Vector3(minX, transform.position.y, 0);
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // A second Pickable touched while already carrying is ignored.
        if (collider.CompareTag("Pickable") && !isCarryingAnItem)
        {
            isCarryingAnItem = true;
            itemCarryed = collider.gameObject;
            gameMasterScript.foundItems.Add(collider.gameObject);

            collider.transform.SetParent(this.transform);
            // Snaps the item onto the player so it moves with it as a child, and disabling its
            // collider stops it from raising further triggers.
            collider.transform.position = this.transform.position;
            collider.enabled = false;
        }

        if (collider.CompareTag("Boat"))
        {
            isCarryingAnItem = false;
            // Every child is handled, not only itemCarryed; Destroy takes effect after the frame,
            // so the loop still sees every child.
            foreach(Transform child in this.transform)
            {
                foreach(GameObject item in gameMasterScript.homeItems)
                {
                    // Home items are matched by sprite name, and each match is activated.
                    if (item.GetComponent<SpriteRenderer>().sprite.name == child.GetComponentInChildren<SpriteRenderer>().sprite.name) item.SetActive(true);
                }

                Destroy(child.gameObject);
            }
        }
        
    }

    // Ends the carrying as the boat branch does, for EnterHome.
    public void DetachItem()
    {
        isCarryingAnItem = false;
        Destroy(itemCarryed);
        itemCarryed = null;
    }
}
