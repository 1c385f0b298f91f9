/*
 * Plays the game's sound effects through one AudioSource and spawns the matching effect prefabs.
 * Every public method plays one clip: tap and ball contact only play a sound, while explode, end,
 * win and the two wall lights also instantiate a prefab at a position built from the caller's
 * value.
 */
using UnityEngine;

public class AudioFxManager : MonoBehaviour {

    [SerializeField] private AudioSource Source;

    [SerializeField] private AudioClip TapSound;
    [SerializeField] private AudioClip BallContactSound;
    [SerializeField] private AudioClip ExplodeSound;
    [SerializeField] private AudioClip EndSound;
    [SerializeField] private AudioClip WinSound;
    [SerializeField] private AudioClip WallSound;

    [SerializeField] private GameObject ExplodeEffect;
    [SerializeField] private GameObject EndEffectPrefab;
    [SerializeField] private GameObject WinEffectPrefab;
    [SerializeField] private GameObject LeftWallLight;
    [SerializeField] private GameObject RightWallLight;

    public void Tap()
    {
        Source.PlayOneShot(TapSound);
    }

    public void BallContact()
    {
        Source.PlayOneShot(BallContactSound);
    }

    public void Explode(Vector3 pos)
    {
        Source.PlayOneShot(ExplodeSound);
        // The explosion takes the caller's full position, including its depth.
        Instantiate(ExplodeEffect, pos, Quaternion.identity);
    }

    public void EndEffect(float y)
    {
        Source.PlayOneShot(EndSound);
        // End and win effects are centered at x 0; only their height comes from the caller.
        Instantiate(EndEffectPrefab, new Vector3(0f, y, 0f), Quaternion.identity);
    }

    public void WinEffect(float y)
    {
        Source.PlayOneShot(WinSound);
        Instantiate(WinEffectPrefab, new Vector3(0f, y, 0f), Quaternion.identity);
    }

    /// <summary>
    /// The wall lights keep the x of their prefab, which sits on its wall, and take the ball's height.
    /// </summary>
    public void LightWallEffectLeft(float y)
    {
        Source.PlayOneShot(WallSound);
        Instantiate(LeftWallLight, new Vector3(LeftWallLight.transform.position.x, y, 0f), Quaternion.identity);
    }

    public void LightWallEffectRight(float y)
    {
        Source.PlayOneShot(WallSound);
        Instantiate(RightWallLight, new Vector3(RightWallLight.transform.position.x, y, 0f), Quaternion.identity);
    }
}
