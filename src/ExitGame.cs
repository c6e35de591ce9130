/*
 * Quits the application once the player has stayed inside this trigger longer than _cooldown
 * seconds, freezing their controls meanwhile, and fires the UI animator's QuitGame trigger on
 * entry. Every frame it also copies the particle controller's _asBeenDestroy flag and, while that
 * flag is set, shows the exit text until _textCooldown passes _cooldownText.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitGame : MonoBehaviour
{
    //GameObject
    [SerializeField] private GameObject _window;
    [SerializeField] private bool _wantExit;
    [SerializeField] private GameObject _exitText;
    [SerializeField] private Text _exitTextDialog;
    [SerializeField] private string _exitDialog;

    //exitCooldown
    [SerializeField] private float _cooldown = 5;
    [SerializeField] private float _cooldownText = 5;

    //script
    [SerializeField] private ObjectParticleController _particleController;

    //time
    [SerializeField] private float _exitCooldown;
    [SerializeField] private float _textCooldown;

    //Animation
    [SerializeField] private Animator _UIAnimator;

    private void Update()
    {
        ExitOutGame();
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            // Time spent inside adds up frame by frame, so with _cooldown at 5 the quit happens on
            // the first frame past 5 seconds.
            _exitCooldown += Time.deltaTime;

            if (_exitCooldown > _cooldown)
            {
                Application.Quit();
            }
            // The player stays still while the game quits.
            other.GetComponent<PlayerControls>().enabled = false;
            
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player")
        {
            _UIAnimator.SetTrigger("QuitGame");
        }
    }


    public void ExitOutGame()
    {
        // _wantExit is overwritten from the controller every frame, so clearing it below lasts
        // only until the next Update. The text still stays hidden because _textCooldown keeps
        // growing past _cooldownText.
        _wantExit = _particleController._asBeenDestroy;
        _exitTextDialog.text = _exitDialog;

        if (_wantExit)
        {
            _textCooldown += Time.deltaTime;
            _exitText.SetActive(true);

        }

        if (_wantExit && _textCooldown > _cooldownText)
        {
            _exitText.SetActive(false);
            
            _wantExit = false;
        }

    }


}
