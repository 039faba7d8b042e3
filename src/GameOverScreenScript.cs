/*
 * Starts hidden; ShowGameoverscreen activates the screen, replays the panel and star tweens, shows
 * the first numstars stars and the score, then locks the three buttons until a coroutine unlocks
 * them.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverScreenScript : MonoBehaviour {
    [SerializeField] private Text scoreText;
    [SerializeField] private GameObject[] stars;
    [SerializeField] private GameObject windowPanel;
    [SerializeField] private Button restartButton;
    [SerializeField] private Button nextLevelButton;
    [SerializeField] private Button backToMenuButton;

    void Awake() {
        // The object stays hidden until ShowGameoverscreen reactivates it, which must happen
        // before StartCoroutine runs.
        gameObject.SetActive(false);
    }

    public void ShowGameoverscreen(int numstars, int score) {
        gameObject.SetActive(true);
        DOTween.Restart(windowPanel, "slidein", true, -1f);
        DOTween.Play("starscale");
        for (int i = 0; i < stars.Length; i++) {
            // With three stars and numstars 2, stars 0 and 1 show and star 2 hides; zero or less
            // hides all.
            if (i < numstars) {
                stars[i].SetActive(true);
            } else {
                stars[i].SetActive(false);
            }
        }
        scoreText.text = "Score : " + score;

        restartButton.interactable = false;
        backToMenuButton.interactable = false;
        nextLevelButton.interactable = false;
        // If the object is deactivated before 3.5 seconds pass, the coroutine stops and the
        // buttons stay disabled.
        StartCoroutine(EnableButtons(3.5f));
    }

    IEnumerator EnableButtons(float delay) {
        yield return new WaitForSeconds(delay);
        restartButton.interactable = true;
        backToMenuButton.interactable = true;
        nextLevelButton.interactable = true;
    }

    void Update() {

    }
}
