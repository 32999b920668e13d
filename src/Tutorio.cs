/*
 * Runs a step-by-step tutorial. Each Skip call raises acount and sets step to match. Every frame,
 * Update applies that step's state: which text panel shows and which hint objects are active. The
 * eighth Skip, like SkipAll, loads the Menu scene. Meanwhile TextAnimate types a string into
 * textAnimate1 letter by letter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Tutorio : MonoBehaviour
{
        public const string ITEM = "Item1";
        private Animator anim;
        public int acount;
        /// <summary>
        /// Read by ItemTutorio: while it is true its items cycle, otherwise one item stays shown.
        /// </summary>
        public bool checkOut;
        public Text textAnimate1;
        public string[] strings;
        public float delayTime = 0f;
        /// <summary>
        /// Never changed here, so only strings[0] is typed.
        /// </summary>
        private int textIndex = 0;
        private int letterCount = 0;
        public Text textAnimate2;
        private int step;
        public Text textAnimate3;
        public Text textAnimate4;
        public Text textAnimate5;
        public Text textAnimate6;
        public Text textAnimate7;

        /// <summary>
        /// hand, hp, the muiten arrows, Item and Skill are all hidden in Start, and each is shown
        /// during particular steps.
        /// </summary>
        public GameObject hand;
        public GameObject hp;
        /// <summary>
        /// Enemy1 and Enemy2 appear at step 4 and are destroyed at step 5.
        /// </summary>
        public GameObject Enemy1;
        public GameObject Enemy2;
        public GameObject muiten1;
        public GameObject muiten2;
        public GameObject Item;
        public GameObject Skill;
        public GameObject muiten3;
        // Start is called before the first frame update
        void Start()
        {
                anim = GetComponent<Animator>();
                // HideItem and TextAnimate use WaitForSeconds, which runs on scaled time, so a
                // zero timeScale would stall them.
                Time.timeScale = 1;
                textAnimate2.enabled = false;
                textAnimate3.enabled = false;
                textAnimate4.enabled = false;
                textAnimate5.enabled = false;
                textAnimate6.enabled = false;
                textAnimate7.enabled = false;
                hand.SetActive(false);
                hp.SetActive(false);
                Enemy1.SetActive(false);
                Enemy2.SetActive(false);
                muiten1.SetActive(false);
                muiten2.SetActive(false);
                muiten3.SetActive(false);
                Item.SetActive(false);
                Skill.SetActive(false);
                StartCoroutine(TextAnimate());
        }

        // Update is called once per frame
        void Update()
        {

                // Steps 0 and 1 match no branch and leave the state set in Start. Each branch
                // disables the earlier text panels again because the steps run in order.
                if (step == 2)
                {
                        textAnimate1.enabled = false;
                        textAnimate2.enabled = true;
                        hand.SetActive(true);
                        // The Animator's "hand" bool is on during step 2 and cleared in step 3.
                        anim.SetBool("hand", true);
                }
                else if (step == 3)
                {
                        textAnimate1.enabled = false;
                        textAnimate2.enabled = false;
                        textAnimate3.enabled = true;
                        anim.SetBool("hand", false);
                        hand.SetActive(false);
                        hp.SetActive(true);
                        muiten1.SetActive(true);

                }
                else if (step == 4)
                {
                        textAnimate1.enabled = false;
                        textAnimate2.enabled = false;
                        textAnimate3.enabled = false;
                        textAnimate4.enabled = true;
                        Enemy1.SetActive(true);
                        Enemy2.SetActive(true);
                        muiten1.SetActive(false);
                        muiten2.SetActive(true);

                }
                else if (step == 5)
                {
                        textAnimate1.enabled = false;
                        textAnimate2.enabled = false;
                        textAnimate3.enabled = false;
                        textAnimate4.enabled = false;
                        textAnimate5.enabled = true;
                        // Step 5 removes both enemies for good and shows the item with its arrow.
                        Destroy(Enemy1.gameObject);
                        Destroy(Enemy2.gameObject);
                        Item.SetActive(true);
                        muiten3.SetActive(true);
                        muiten2.SetActive(false);
                        // HideItem hides Item nine seconds later, so the item can disappear before
                        // step 6 hides it.
                        StartCoroutine(HideItem());

                }
                else if (step == 6)
                {
                        textAnimate1.enabled = false;
                        textAnimate2.enabled = false;
                        textAnimate3.enabled = false;
                        textAnimate4.enabled = false;
                        textAnimate5.enabled = false;
                        textAnimate6.enabled = true;
                        Item.SetActive(false);
                        muiten3.SetActive(false);
                        Skill.SetActive(true);

                }
                else if (step == 7)
                {
                        textAnimate1.enabled = false;
                        textAnimate2.enabled = false;
                        textAnimate3.enabled = false;
                        textAnimate4.enabled = false;
                        textAnimate5.enabled = false;
                        textAnimate6.enabled = false;
                        Skill.SetActive(false);
                        textAnimate7.enabled = true;


                }






        }

        private IEnumerator HideItem()
        {
                yield return new WaitForSeconds(9f);
                Item.SetActive(false);

        }

        /// <summary>
        /// Typewriter effect: reveals one more character of strings[textIndex] each delayTime. For
        /// "Move", the text goes "", "M", "Mo", "Mov", "Move". Once letterCount passes the
        /// length, the loop keeps waiting without changing the text.
        /// </summary>
        IEnumerator TextAnimate()
        {
                while (true)
                {
                        yield return new WaitForSeconds(delayTime);
                        if (letterCount > strings[textIndex].Length)
                                continue;

                        textAnimate1.text = strings[textIndex].Substring(0, letterCount);
                        letterCount++;
                }
        }


        public void SkipAll()
        {
                // Leaves the tutorial at once without walking through the steps.
                SceneManager.LoadScene("Menu");
        }

        public void Skip()
        {


                // Each call raises acount by one and step follows it: presses 1 to 7 set steps 1
                // to 7, and press 8 leaves for Menu.
                acount++;
                if (acount == 1)
                {
                        step = 1;
                }
                else if (acount == 2)
                {
                        step = 2;
                }
                else if (acount == 3)
                {
                        step = 3;

                }
                else if (acount == 4)
                {
                        step = 4;
                }
                else if (acount == 5)
                {
                        step = 5;
                }
                else if (acount == 6)
                {
                        step = 6;
                }
                else if (acount == 7)
                {
                        step = 7;
                }
                else if (acount == 8)
                {
                        step = 8;
                        SceneManager.LoadScene("Menu");

                }


        }

}
