/*
 * Carries sprite choices between objects through a static list of CharSpriteStore records keyed by
 * myID. In SAVE mode, Save copies the sprites of mySpriteTargets into the record with the matching
 * ID, or appends a new one. In LOAD mode, Start copies a matching record's sprites back onto
 * mySpriteTargets by index. Because the list is static, every instance shares it for the rest of
 * the run.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharSpriteSave : MonoBehaviour {
  public enum MODE{
      SAVE,
      LOAD
  }
  public MODE myMode;
  public int myID;
  public List<SpriteRenderer> mySpriteTargets;
  List<Sprite> myCurrentSprites;
  public static List<CharSpriteStore> myStores;
	// Use this for initialization
	void Start () {
        if(myMode == MODE.LOAD)
        {
            if (myStores != null)
            {
                foreach (CharSpriteStore temp in myStores)
                {
                    // There is no break, so the last matching record wins; Save keeps one record
                    // per ID.
                    if (temp.myID == myID)
                    {
                        myCurrentSprites = temp.mySprites;
                    }
                }
               
            }
            if (myCurrentSprites != null)
            {
                for (int i = 0; i < mySpriteTargets.Count; i++)
                {
                    // Sprites are matched by index, so the stored list needs at least as many
                    // entries as mySpriteTargets.
                    mySpriteTargets[i].sprite = myCurrentSprites[i];
                }
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void Save()
    {
        if (myMode == MODE.SAVE)
        {
            myCurrentSprites = new List<Sprite>();
            for (int i = 0; i < mySpriteTargets.Count; i++)
            {
                myCurrentSprites.Add(mySpriteTargets[i].sprite);
            }
            if (myStores == null)
            {
                myStores = new List<CharSpriteStore>();
            }
            foreach(CharSpriteStore temp in myStores)
            {
                if(temp.myID == myID)
                {
                    // The record gets a fresh copy rather than myCurrentSprites itself.
                    temp.mySprites = new List<Sprite>();
                    foreach(Sprite temp2 in myCurrentSprites)
                    {
                        temp.mySprites.Add(temp2);
                    }
                    return;
                }
            }
            CharSpriteStore temp3 = new CharSpriteStore();
            temp3.myID = myID;
            temp3.mySprites = new List<Sprite>();
            foreach (Sprite temp4 in myCurrentSprites)
            {
                temp3.mySprites.Add(temp4);
            }
            myStores.Add(temp3);
        }
    }
  }
 public class CharSpriteStore
    {
      public int myID;
      public List<Sprite> mySprites;
      void Start()
      {
      }
      void Update()
      {
      }
     }
