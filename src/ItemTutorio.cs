/*
 * Scrolls this object downward at speed units per second. Every delayTime seconds it hides all
 * items and shows one from items. The index advances, wrapping around (0, 1, 2, 0 for three
 * items), only while the scene's Tutorio has checkOut set; otherwise the same item is shown again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemTutorio : MonoBehaviour
{
        private int indexItem = 0;
        public float speed = 0.25f;
        public float delayTime = 2f;
        public List<GameObject> items = new List<GameObject>();
        // Start is called before the first frame update
        IEnumerator Start()
        {
                while (true)
                {
                        yield return new WaitForSeconds(delayTime);

                        if (FindObjectOfType<Tutorio>().checkOut)
                        {
                                indexItem = (indexItem + 1) % items.Count;
                        }
                        HideAllItem();
                        if (items[indexItem] != null)
                        {
                                items[indexItem].SetActive(true);
                        }


                }

        }

        private void Update()
        {
                transform.Translate(new Vector3(0, -speed * Time.deltaTime));
        }

        private void HideAllItem()
        {
                foreach (var item in items)
                {
                        if (item != null)
                        {
                                item.SetActive(false);

                        }



                        if (item == null)
                        {
                                // A null entry in items destroys this whole object.
                                Destroy(gameObject);
                        }

                }
        }
}
