using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Enemy bullet. It flies along its forward axis toward where "PlayerTarget" stood at spawn time.
/// </summary>
public class Projectile : MonoBehaviour
{
    [Range(0.1f, 100f)]// LE RANGE EST AJOUTER POUR EDIT LA FLECHE EN FONCTION DES BESOINS
    [SerializeField]private int _speed = 2;

    public Transform _player;

    Vector3 target;

    [SerializeField]
    private LayerMask _destroyBullet;

    [SerializeField]
    private GameObject _bulletParticules;
    
    [SerializeField]
    private GameObject _glitchVideo;

    public GameObject _spawn;

    [SerializeField]
    private GameManager _gameManager;


    public Collider _projectileCollider;

    public GameObject _projectileSound;

    void Start()
    {
        // The names "ProjectileSound" and "GameManager" and the tags "Spawn", "Glitch" and
        // "PlayerTarget" must all resolve when the bullet spawns.
        _projectileSound = GameObject.Find("ProjectileSound");
        _projectileCollider = this.gameObject.GetComponent<SphereCollider>();
        _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        _spawn = GameObject.FindGameObjectWithTag("Spawn");
        _glitchVideo = GameObject.FindGameObjectWithTag("Glitch");
        _player = GameObject.FindGameObjectWithTag("PlayerTarget").transform;
        //Définition du Transform en tant que point d'arrivé.
        target = new Vector3(_player.position.x, _player.position.y, _player.position.z);
        //Permet d'avoir le vecteur 'up' du pivot en fonction de la cible.
        transform.LookAt(_player);
        StartCoroutine("WaitForDestruction");
    }

    //On call nos variable pour définir ce que l'on veut.
    void Update()
    {
        //Avancement sur l'axe des 'Z'.
        //Le Time.deltaTime calcul le temps en seconde.
        transform.position = transform.position + transform.forward * Time.deltaTime * _speed;
    }
    /// <summary>
    /// Walls and props both end the bullet, through the coroutine started by name. Renaming
    /// WaitForSound breaks these calls.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Wall")
        {
            Instantiate(_bulletParticules, transform.position, Quaternion.identity);
            StartCoroutine("WaitForSound");
        }

        if (other.gameObject.tag == "Object")
        {
            Instantiate(_bulletParticules, transform.position, Quaternion.identity);
            StartCoroutine("WaitForSound");
            // Deactivating a prop is how it gets destroyed. ObjectParticleController reacts to its
            // inactive state.
            other.gameObject.SetActive(false);
        }

        if (other.gameObject.tag =="Player")
        {
            // Touching the player only makes the collider solid. The bullet is neither destroyed
            // nor deals damage here.
            _projectileCollider.isTrigger = false;
        }
    }
    private IEnumerator WaitForDestruction()
    {
        yield return new WaitForSeconds(4f);

        Destroy(this.gameObject);
    }

    private IEnumerator WaitForSound()
    {
        // The sound plays on a separate object, so it keeps playing after this bullet is destroyed
        // 0.08 s later.
        _projectileSound.GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(0.08f);

        Destroy(this.gameObject);
    }
}
