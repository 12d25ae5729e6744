/*
 * Keeps a fixed pool of FallingIcon copies and shows a requested number of them at random spots
 * around this object. The pool and a name-to-sprite lookup are built in Awake, or on the first
 * burst if that comes first; BurstIcons reuses only inactive icons, which FallingIcon deactivates
 * itself once faded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace EvnoTra
{
    public class IconsBurster : MonoBehaviour
    {
        public int NumberOfIcons = 30;
        public FallingIcon fallingIcon;

        private List<FallingIcon> iconsList;

        /// <summary>
        /// Filled from statNames and sprites by matching index, so sprites needs at least as many
        /// entries as statNames and names must be unique, or Add throws.
        /// </summary>
        public Dictionary<string, Sprite> iconsDictionary;

        public string[] statNames;
        public Sprite[] sprites;



        //Helper Field
        public int YMaxImpulse;
        public int YMinImpulse;
        public int XImpulse;
        public int XMinusImpulse;
        public int YSpawn;
        public int YMinusSpawn;
        public int XSpawn;
        public int XMinusSpawn;

        bool initialized = false;

        private void Awake()
        {
            PopulateIcons();
        }

        private void PopulateIcons()
        {
            iconsList = new List<FallingIcon>();
            for (int i = 0; i < NumberOfIcons; i++)
            {
                // Spawned as children of this object and hidden at once, so each starts as a free
                // slot.
                FallingIcon newSpawn = Instantiate(fallingIcon, gameObject.transform, false);


                newSpawn.gameObject.SetActive(false);

                iconsList.Add(newSpawn);
            }

            iconsDictionary = new Dictionary<string, Sprite>();

            for (int i = 0; i < statNames.Length; i++)
            {
                iconsDictionary.Add(statNames[i], sprites[i]);
            }

            initialized = true;
        }

        public void BurstIcons(double value = 0, int amount = 0, string iconName = "", Sprite sprite = null)
        {
            if (!initialized)
            {
                PopulateIcons();
            }
            int shownIcons = 0;
            int i = 0;

            // Stops after amount icons or at the pool's end, so asking for more than are free
            // shows only the free ones.
            while (shownIcons < amount && i < iconsList.Count)
            {

                // An icon just activated is checked again at the same index, now counts as busy,
                // and only then does i advance.
                if (!iconsList[i].isActiveAndEnabled)
                {
                    if (iconName != string.Empty)
                    {
                        iconsList[i].GetComponent<Image>().sprite = iconsDictionary[iconName];
                    }
                    if (value != 0)
                    {
                        iconsList[i].SetNumber(value);
                    }

                    if (sprite != null)
                    {
                        iconsList[i].SetImage(sprite);
                    }

                    iconsList[i].SetAnimation();

                    iconsList[i].transform.position = SpawnPostion();

                    iconsList[i].gameObject.SetActive(true);
                    shownIcons++;
                }
                else
                {
                    i++;
                }
            }

        }

        private Vector3 SpawnPostion()
        {
            Vector3 postion = transform.position;

            // The int overload excludes the upper bound, so XMinusSpawn 50 and XSpawn 50 give
            // offsets from -50 to 49.
            postion.x += Random.Range(-XMinusSpawn, XSpawn);
            postion.y += Random.Range(-YMinusSpawn, YSpawn);

            return postion;
        }

    }
}
