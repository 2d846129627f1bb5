/*
 * Runs a timed dish-matching game: a random sequence of dish numbers is shown, and each activation
 * compares the player's pocketed item with the next dish, adding 10 or taking 10 and always
 * emptying the pocket. A finished sequence adds 50 and starts a longer one. When maxTime runs out,
 * the score is judged against 200, the matching drawing is shown and Main loads five seconds
 * later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

    public class MomScript : InteractableScript
    {
        public Text txtScore;
        public Text txtTime;
        public Image imgPocket;
        public Sprite[] sprites;
        public Image[] imgSeq;
        public float maxTime;
        int difficulty = 3;
        float time;
        int score;
        int index = 0;
        public int[] dishSequence;
        float drawTime = 5f;
        bool goodDrawing;
        public Image goodD;
        public Image badD;
        void Start()
        {
            score = 0;
            time = maxTime;
            InitSequence();
        }

        void Update()
        {
            time -= Time.deltaTime;
            txtTime.text = "Time: " + time;
            // Once time is up this branch runs every frame, evaluating the score again and
            // counting drawTime down, while time keeps falling below zero.
            if (time <= 0.0f)
            {
                EvaluateScore();
                GameManager.instance.isMemory = false;
                if( goodDrawing) {
                    goodD.gameObject.SetActive(true);
                } else {
                    badD.gameObject.SetActive(true);
                }
                if (drawTime <= 0f) {
                    SceneManager.LoadScene("Main");
                } else {
                    drawTime -= Time.deltaTime;
                }
            }
        }

        void InitSequence()
        {
            dishSequence = new int[difficulty];
            for (int i = 0; i < difficulty; i++)
            {
                // The int form of Random.Range excludes the upper bound, so dishes are 1 to 6 and
                // sprites needs six entries; imgSeq needs one slot per dish, up to six.
                dishSequence[i] = Random.Range(1, 7);
                imgSeq[i].sprite = sprites[dishSequence[i] - 1];
                imgSeq[i].enabled = true;
            }
        }

        void EvaluateScore(){
            if(score >= 200) {
                GameManager.instance.isGoodMemory[0] = true;
                goodDrawing = true;
            }
            else {
                GameManager.instance.isGoodMemory[0] = false;
                goodDrawing = false;
            }
        }

        public override void Activate(PlayerScript ps)
        {
            // An empty pocket holds 0, which never equals a dish number, so it costs 10 points.
            if (ps.pocketedItem == dishSequence[index])
            {
                imgSeq[index].sprite = null;
                imgSeq[index].enabled = false;
                score += 10;
                Debug.Log("addition " + gameObject);
                index++;
                if (index >= difficulty)
                {
                    index = 0;
                    score += 50;
                    // Difficulty grows 3, 4, 5, 6 and then stays; a first full sequence earns
                    // 3*10+50 = 80 points.
                    if (difficulty <= 5)
                        difficulty++;
                    InitSequence();
                }
                
            }
            else
            {
                score -= 10;
                Debug.Log("subtract " + gameObject);
            }
            txtScore.text = "Score: " + score;

            ps.pocketedItem = 0;
            imgPocket.sprite = null;
            imgPocket.enabled = false;
            
        }
    }
