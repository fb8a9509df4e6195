/*
 * Switches a Spine skeleton's skin through SkeletonAnimationController from the keyboard: A sets
 * sk2, S sets sk1 and D sets sk3, the same names LineSpeedManager returns.
 */
using DG.Tweening;
using Runtime.Tools;
using Spine.Unity;
using UnityEngine;

public class TestAni : MonoBehaviour
{

   public SkeletonAnimationController skeletonAnimationController;
   void Start()
   {
      
     
   }

   void ChangeSkin(string skinName)
   {
      skeletonAnimationController.SetSkin(skinName);
   }

   // Update is called once per frame
   void Update()
   {
      // Each key acts once per press, on the frame it goes down.
      if (Input.GetKeyDown(KeyCode.A))
      {
         ChangeSkin("sk2");
      }

      if (Input.GetKeyDown(KeyCode.S))
      {
         ChangeSkin("sk1");
      }
      
      if (Input.GetKeyDown(KeyCode.D))
      {
         ChangeSkin("sk3");
      }
   }
}
