/*
 * Opens a menu when the player enters this trigger, toggling the player controls and the
 * GameManager. Each frame it then reads two held buttons: holding RightButton for _cooldown
 * seconds quits the application, and holding LeftButton as long loads the scene at _sceneNumber.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitMenu : MonoBehaviour {

    [SerializeField] private GameObject menu;
    [SerializeField] private GameManager gameManager;
    [SerializeField] private float _cooldown = 5;
    [SerializeField] private float _exitCooldown;
    [SerializeField] private float _resumeCooldown;
    [SerializeField] private bool _menuIsOpened;
    [SerializeField] private int _sceneNumber;

    void Start () {
        // Looks up the object named GameManager, so the scene must contain one that carries that
        // component.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    private void Update()
    {
        QuitGame(_menuIsOpened);

    }

	void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            // This toggles rather than disables, so entering a second time while the menu is open
            // turns the controls back on.
            other.GetComponent<PlayerControls>().enabled = !other.GetComponent<PlayerControls>().enabled;
            gameManager.enabled = !gameManager.enabled;
            menu.SetActive(true);

            _menuIsOpened = true;
        }
    }

    private void QuitGame(bool menuIsOpen)
    {
        if (menuIsOpen)
        {
            var rightButtonPressed = Input.GetButton("RightButton");
            var leftButtonPressed = Input.GetButton("LeftButton");
            
            // Right wins if both buttons are held. Each hold resets the other counter, so only an
            // unbroken hold of one button reaches _cooldown (5 s by default).
            if (rightButtonPressed)
            {
                _exitCooldown += Time.deltaTime;
                _resumeCooldown = 0;
                
            }
            else if(leftButtonPressed)
            {
                _resumeCooldown += Time.deltaTime;
                _exitCooldown = 0;
            }
            else if(!rightButtonPressed && !leftButtonPressed)
            {
                _exitCooldown = 0;
                _resumeCooldown = 0;
            }
            
            
            if (_exitCooldown >= _cooldown)
            {
                Application.Quit();
            }
            if(_resumeCooldown >= _cooldown)
            {
                SceneManager.LoadScene(_sceneNumber);

                _menuIsOpened = true;
            }
        }
    }
}
