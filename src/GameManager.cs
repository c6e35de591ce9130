/*
 * Tracks score and deaths and drives most on-screen dialogue. This covers a typed opening line at
 * start, one scripted line per death count when the player enters this trigger, milestone texts at
 * 100, 200 and 500 points, and random one-second quips on score gains. Update shows the score,
 * runs the milestone timers and, once deaths pass a threshold, turns several emissive materials
 * and the home light red. Other scripts call IncrementScore, DecrementScore, NumberOfPlayerDeath,
 * BackToLobby and RestartGame. _dialogIsActive2 is set by a death and cleared when a line
 * finishes, and it gates both the per-death lines and the milestone panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public int _playerScore;
    [SerializeField] private Text _score;

    [SerializeField] private float _cooldown = 2f;

    [SerializeField] private float _accutalCooldownReload;
    [SerializeField] private float _accutalCooldownRestart;

    /// <summary>
    /// Selects which scripted line plays on trigger entry, and at 19 or more it switches the
    /// lighting to red.
    /// </summary>
    [SerializeField] public int _deathNumbers;

    [SerializeField] private bool _dialogIsActive;
    [SerializeField] private bool _dialogIsActive2;
    [SerializeField] private bool _textIsActive;

    /// <summary>
    /// Rerolled every frame to 0, 1 or 2. IncrementScore plays a random quip only for 0 or 1, so a
    /// value of 2 leaves that score gain silent.
    /// </summary>
    [SerializeField] private int valueDialog;


    [SerializeField] private GameObject _reloadGO;
    [SerializeField] private Animator _reloadAnimator;

    [SerializeField] GameObject _restartGO;
    [SerializeField] private Animator _restartAnimator;


    //transform
    private Transform _player;
    private GameObject _spawn;

    [SerializeField] private GameObject _dialogWithPlayerGameObject;
    [SerializeField] private Text _dialogWithPlayerText;
    /// <summary>
    /// The trigger coroutines index this list from 0 to 19, and StopWalkCharacter uses index 10, so
    /// it needs at least twenty entries.
    /// </summary>
    [SerializeField] private List<string> _dialog;

    [SerializeField] private string _firstDialog;

    [SerializeField] private bool _canWalk;

    //dialog
    [SerializeField] private GameObject _dialogGameObject;
    [SerializeField] private Text _dialogText;
    [SerializeField] private Text _dialogText2;
    [SerializeField] private Animator _dialogText2Animator; 

    /// <summary>
    /// Both quip lists are picked from with Random.Range(0, 5), which returns 0 to 4, so each needs
    /// at least five entries; _scoreDial needs three.
    /// </summary>
    [SerializeField] private List<string> _autoDialog;
    [SerializeField] private List<string> _autoDialog2;
    [SerializeField] private List<string> _scoreDial;

    //time
    [SerializeField] private float _textCooldown;
    /// <summary>
    /// Display time for milestone text. IncrementScore sets it to 4, and Cooldown sets it back to 2
    /// when the text hides. CharacterDialog2 reads the same value and shares _textCooldown.
    /// </summary>
    [SerializeField] private float _cooldownText;

    //dialogbool
    [SerializeField] private bool isOnTriggers;

    //Lights
    [SerializeField] private Material _weaponParticle1;
    [SerializeField] private Material _weaponParticle2;
    [SerializeField] private Material _weaponLoadNeon;
    [SerializeField] private Material _playerMaterial;
    [SerializeField] private Material _reloadMaterial;
    [SerializeField] private Light _homeLight;

    //Sons
    [SerializeField] private AudioSource _randomDialogue;
    [SerializeField] private AudioSource _randomDialogue2;
    [SerializeField] private GameObject _dialogue;

    //Player GameObject
    [SerializeField] private GameObject _playerShot;

    private void Start()
    {
        _weaponParticle1.SetColor("_EmissionColor", Color.white);
        _weaponParticle2.SetColor("_EmissionColor", Color.white);
        _weaponLoadNeon.SetColor("_EmissionColor", Color.white);
        _playerMaterial.SetColor("_EmissionColor", Color.white);
        _reloadMaterial.SetColor("_EmissionColor", Color.white);

        _accutalCooldownRestart = 0;

        _score = GameObject.Find("PlayerScoreText").GetComponent<Text>();

        // Requires objects tagged Player and Spawn; BackToLobby moves the player onto the spawn.
        _player = GameObject.FindGameObjectWithTag("Player").transform;
        _spawn = GameObject.FindGameObjectWithTag("Spawn");

        // Opening line: a one-second delay, then typed at 0.05 s per character.
        StartCoroutine(FirstDialog(1, _firstDialog, 0.05f));

        _homeLight.color = Color.green;
    }

    private void Update()
    {
        CharacterDialog2();
        Cooldown();
        valueDialog = Random.Range(0, 3);
        _score.text = _playerScore.ToString();

        // Runs every frame from the 19th death on, applying red again each time.
        if(_deathNumbers >= 19)
        {
            _weaponParticle1.SetColor("_EmissionColor", Color.red);
            _weaponParticle2.SetColor("_EmissionColor", Color.red);
            _weaponLoadNeon.SetColor("_EmissionColor", Color.red);
            _playerMaterial.SetColor("_EmissionColor", Color.red);
            _reloadMaterial.SetColor("_EmissionColor", Color.red);
            _homeLight.color = Color.red;
        }

        // Hides the shot object only while exactly 8 deaths are counted; at 9 it is shown again.
        if(_deathNumbers == 8 )
        {
            _playerShot.SetActive(false);
            
        }
        else
        {
            _playerShot.SetActive(true);
        }

    }

    //let the user back to lobby
    public void BackToLobby(bool lunchCooldown)
    {
        // Callers pass the input state each frame. True adds hold time and shows the reload
        // indicator, while false resets both. With _cooldown at 2, after two seconds of holding
        // the player is placed on the spawn, and again on every later frame the input stays held.
        if (lunchCooldown)
        {
            _accutalCooldownReload += Time.deltaTime;
            _reloadGO.SetActive(true);
            _reloadAnimator.SetBool("isLunch", true);

        }
        else
        {
            _accutalCooldownReload = 0;
            _reloadGO.SetActive(false);
        }

        if (_accutalCooldownReload >= _cooldown)
        {
            _player.transform.position = _spawn.transform.position;
        }
    }

    //restart game
    public void RestartGame(bool lunchCooldown)
    {
        if (lunchCooldown)
        {
            _accutalCooldownRestart += Time.deltaTime;
            _restartGO.SetActive(true);
            _restartAnimator.SetBool("isLunch", true);

        }
        else
        {
            _accutalCooldownRestart = 0;
            _restartGO.SetActive(false);
        }

        // With _cooldown at 2, holding for two seconds loads build index 0.
        if (_accutalCooldownRestart >= _cooldown)
        {
            SceneManager.LoadScene(0);
        }
    }

    //incremente score
    public void IncrementScore(int addPoint)
    {
        _playerScore += addPoint;
        // This is set true just before the check, so the block below runs on every call.
        _dialogIsActive = true;

        if (_dialogIsActive)
        {
            // Exact equality: milestone text appears only if the score lands on 100, 200 or 500,
            // not when an increment jumps past it, and not while earlier text is still shown.
            if (_playerScore == 100 && !_textIsActive)
            {

                _dialogText.text = _scoreDial[0];
                _textIsActive = true;

            _cooldownText = 4;

            }
            else if (_playerScore == 200 && !_textIsActive)
            {
                _dialogText.text = _scoreDial[1];
                _textIsActive = true;

            _cooldownText = 4;
            }
            else if (_playerScore == 500 && !_textIsActive)
            {
                _dialogText.text = _scoreDial[2];
                _textIsActive = true;

                _cooldownText = 4;
            }

            // The four quip branches split on valueDialog (1 plays Anim1, 0 plays Anim2) and on
            // deaths. Under 18 uses _autoDialog2 at half animation speed; 18 or more uses
            // _autoDialog in red at full speed. A milestone set earlier in this call sets
            // _textIsActive and so suppresses the quip.
            if(valueDialog == 1 && !_textIsActive && _deathNumbers < 18)
            {
                _randomDialogue.Play();
                _dialogText2.enabled = true;
                _dialogText2.text = _autoDialog2[Random.Range(0, 5)];
                _dialogText2Animator.SetBool("Anim1", true);
                _dialogText2Animator.speed = 0.5f;
                // Started by name, so the coroutine method must keep the name RandomDialog.
                StartCoroutine("RandomDialog");
            }

            if (valueDialog == 0 && !_textIsActive && _deathNumbers < 18)
            {
                _randomDialogue.Play();
                _dialogText2.enabled = true;
                _dialogText2.text = _autoDialog2[Random.Range(0, 5)];
                _dialogText2Animator.SetBool("Anim2", true);
                _dialogText2Animator.speed = 0.5f;
                StartCoroutine("RandomDialog");
            }

            if (valueDialog == 1 && !_textIsActive && _deathNumbers > 17)
            {
                _randomDialogue2.Play();
                _dialogText2.color = Color.red;
                _dialogText2.enabled = true;
                _dialogText2.text = _autoDialog[Random.Range(0, 5)];
                _dialogText2Animator.SetBool("Anim1", true);
                _dialogText2Animator.speed = 1f;
                StartCoroutine("RandomDialog");
            }

            if (valueDialog == 0 && !_textIsActive && _deathNumbers > 17)
            {
                _randomDialogue2.Play();
                _dialogText2.color = Color.red;
                _dialogText2.enabled = true;
                _dialogText2.text = _autoDialog[Random.Range(0, 5)];
                _dialogText2Animator.SetBool("Anim2", true);
                _dialogText2Animator.speed = 1f;
                StartCoroutine("RandomDialog");

            }
        }
    }

    /// <summary>
    /// Hides the quip after one second. When quips overlap, each copy clears both animator bools
    /// when its own second ends.
    /// </summary>
    IEnumerator RandomDialog()
    {
        yield return new WaitForSeconds(1);
        _dialogText2Animator.SetBool("Anim1", false);
        _dialogText2Animator.SetBool("Anim2", false);
        _dialogText2.enabled = false;
    }

    /// <summary>
    /// Milestone timer, run every frame. While text is active it keeps the panel shown; once
    /// _textCooldown passes _cooldownText (4 s after a milestone), it hides the panel and clears
    /// the flags so the next milestone can show.
    /// </summary>
    private void Cooldown()
    {
        if (_textIsActive)
        {
            _textCooldown += Time.deltaTime;
            _dialogGameObject.SetActive(true);

            if(_textCooldown > _cooldownText)
            {
                _dialogGameObject.SetActive(false);
                _textCooldown = 0;
                _dialogIsActive = false;
                _textIsActive = false;
                _cooldownText = 2;
            }
        }
    }

    //decrement Score
    public void DecrementScore(int scorePoint)
    {
        // Sets the score to zero whatever scorePoint is.
        _playerScore = 0;
    }

    //increment player death
    public void NumberOfPlayerDeath()
    {
        _deathNumbers += 1;
        // Arms the per-death line, which OnTriggerEnter plays only if the player enters before
        // some line clears this flag.
        _dialogIsActive2 = true;
    }

    /// <summary>
    /// After a coolDown delay, types text at one character per textspeed seconds, then waits
    /// coolDown again and hides the panel. It runs only if the death count equals deathNumber and
    /// _dialogIsActive2 is set; otherwise it ends at once, though it always clears the text first.
    /// </summary>
    private IEnumerator TextCouroutine(string text, float textspeed ,float coolDown, int deathNumber)
    {
        _dialogWithPlayerText.text = "";
        var i = 0;

        if(_deathNumbers == deathNumber && _dialogIsActive2)
        {
            yield return new WaitForSeconds(coolDown);
                
            _dialogWithPlayerGameObject.SetActive(true);

            while(i < text.Length)
            {

                // Keeps the typing sound on while characters appear; the sound is switched off
                // after the closing delay.
                _dialogue.GetComponent<AudioSource>().enabled = true;

                _dialogWithPlayerText.text += text[i];
                i++;
                yield return new WaitForSeconds(textspeed);
            }

            yield return new WaitForSeconds(coolDown);

            _dialogue.GetComponent<AudioSource>().enabled = false;


            _dialogWithPlayerGameObject.SetActive(false);
            

            // Clearing the flag means the same line won't replay on re-entry until another death
            // sets it again.
            _dialogIsActive2 = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {

            // All twenty coroutines start together, but each checks its own death count, so at
            // most one line plays. For example, with 3 deaths only _dialog[2] is typed.
            StartCoroutine(TextCouroutine(_dialog[0], 0.05f, 0.05f, 1));
            StartCoroutine(TextCouroutine(_dialog[1], 0.05f, 0.05f, 2));
            StartCoroutine(TextCouroutine(_dialog[2], 0.05f, 0.05f, 3));
            StartCoroutine(TextCouroutine(_dialog[3], 0.05f, 0.05f, 4));
            StartCoroutine(TextCouroutine(_dialog[4], 0.05f, 0.05f, 5));
            StartCoroutine(TextCouroutine(_dialog[5], 0.05f, 0.05f, 6));
            StartCoroutine(TextCouroutine(_dialog[6], 0.05f, 0.05f, 7));
            StartCoroutine(TextCouroutine(_dialog[7], 0.05f, 0.05f, 8));
            StartCoroutine(TextCouroutine(_dialog[8], 0.05f, 0.05f, 9));
            StartCoroutine(TextCouroutine(_dialog[9], 0.05f, 0.05f, 10));

            // At 11 deaths the player is frozen while _dialog[10] is typed with 2 s pauses. Then
            // "..." is typed over 9 s, followed by the end text, and only then do the controls
            // come back.
            StartCoroutine(StopWalkCharacter(2, 11, 9f, "...", 0.05f, "Je ne peux plus tenir ! C'est comme si quelque chose m'en empêcher !"));
            
            StartCoroutine(TextCouroutine(_dialog[11], 0.05f, 0.05f, 12));
            StartCoroutine(TextCouroutine(_dialog[12], 0.05f, 0.05f, 13));
            StartCoroutine(TextCouroutine(_dialog[13], 0.05f, 0.05f, 14));
            StartCoroutine(TextCouroutine(_dialog[14], 0.05f, 0.05f, 15));
            StartCoroutine(TextCouroutine(_dialog[15], 0.05f, 0.05f, 16));
            StartCoroutine(TextCouroutine(_dialog[16], 0.05f, 0.05f, 17));
            StartCoroutine(TextCouroutine(_dialog[17], 0.05f, 0.05f, 18));
            StartCoroutine(TextCouroutine(_dialog[18], 0.05f, 0.05f, 19));
            StartCoroutine(TextCouroutine(_dialog[19], 0.05f, 0.05f, 20));


        }

    }

    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            isOnTriggers = false;
            // Leaving stops every coroutine on this component, cutting off any line mid-typing,
            // and clears the flag so that line won't resume on re-entry.
            StopAllCoroutines();
            _dialogWithPlayerGameObject.SetActive(false);
            _dialogue.GetComponent<AudioSource>().enabled = false;
            _dialogIsActive2 = false;

        }
    }

    private void CharacterDialog2()
    {
        // Shows milestone text in the player dialogue panel when _dialogIsActive2 is set and the
        // score sits exactly on 100, 200 or 500. It shares _textCooldown with Cooldown, so both
        // advance the same counter while both are active.
        if(_playerScore == 100 && _dialogIsActive2)
        {
            _textCooldown += Time.deltaTime ;
            _dialogWithPlayerGameObject.SetActive(true);
            _dialogWithPlayerText.text = _scoreDial[0];

            if(_textCooldown > _cooldownText)
            {
                _dialogWithPlayerGameObject.SetActive(false);
                _textCooldown = 0;
                _dialogIsActive2 = false;
            }
        }
        else if(_playerScore == 200 && _dialogIsActive2)
        {
            _textCooldown += Time.deltaTime;
            _dialogWithPlayerGameObject.SetActive(true);
            _dialogWithPlayerText.text = _scoreDial[1];

            if (_textCooldown > _cooldownText)
            {
                _dialogWithPlayerGameObject.SetActive(false);
                _textCooldown = 0;
                _dialogIsActive2 = false;
            }
        }else if(_playerScore == 500 && _dialogIsActive2)
        {
            _textCooldown += Time.deltaTime;
            _dialogWithPlayerGameObject.SetActive(true);
            _dialogWithPlayerText.text = _scoreDial[2];

            if (_textCooldown > _cooldownText)
            {
                _dialogWithPlayerGameObject.SetActive(false);
                _textCooldown = 0;
                _dialogIsActive2 = false;
            }
        }
    }

    /// <summary>
    /// Types like TextCouroutine but without the death-count check; it is started once from Start
    /// and clears _dialogIsActive2 when done.
    /// </summary>
    private IEnumerator FirstDialog(float coolDown, string text, float textspeed)
    {
        _dialogWithPlayerText.text = "";
        var i = 0;

        yield return new WaitForSeconds(coolDown);

        _dialogWithPlayerGameObject.SetActive(true);

        while (i < text.Length)
        {

            _dialogue.GetComponent<AudioSource>().enabled = true;

            _dialogWithPlayerText.text += text[i];
            i++;
            yield return new WaitForSeconds(textspeed);
        }

        yield return new WaitForSeconds(coolDown);

        _dialogue.GetComponent<AudioSource>().enabled = false;


        _dialogWithPlayerGameObject.SetActive(false);


        _dialogIsActive2 = false;
        
    }


    private IEnumerator StopWalkCharacter(float coolDown, int deathNumber, float waitTime, string text, float textspeed, string endText)
    {
        _dialogWithPlayerText.text = "";
        var i = 0;

        if (_deathNumbers == deathNumber && _dialogIsActive2)
        {
            // Passes the same deathNumber so the nested line's own check also passes; that nested
            // line is what clears _dialogIsActive2.
            Coroutine line = StartCoroutine(TextCouroutine(_dialog[10], textspeed, coolDown, deathNumber));

            _player.GetComponent<PlayerControls>().enabled = false;
            // Waits until that line is typed and both its coolDown pauses are over.
            yield return line;


            _dialogWithPlayerText.text = "";
            i = 0;

            _dialogWithPlayerGameObject.SetActive(true);

            while (i < text.Length)
            {
                _dialogWithPlayerText.text += text[i];
                i++;
                // Spreads the text over waitTime in total: 9 s across three characters gives 3 s
                // per character.
                yield return new WaitForSeconds(waitTime / text.Length);
            }
           
            i = 0;
            _dialogWithPlayerText.text = "";
            Debug.Log("1");


            while (i < endText.Length)
            {
                _dialogWithPlayerText.text += endText[i];
                i++;
                yield return new WaitForSeconds(textspeed);
            }

            Debug.Log("1");
            _dialogWithPlayerGameObject.SetActive(false);
            _player.GetComponent<PlayerControls>().enabled = true;


        }
    }
}
