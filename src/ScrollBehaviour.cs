using UnityEngine;

public class ScrollBehaviour : StateMachineBehaviour
{
    //OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Text shows once layer 0 passes animationIndex/8 of its clip. Index 2 gives 0.25. Nothing
        // here resets the flag.
        float index=animator.GetComponent<ScrollAnimate>().animationIndex;
         float totalClip=8;
        float normalizedTime=index/totalClip;
        if(animator.GetCurrentAnimatorStateInfo(0).normalizedTime>=normalizedTime)
        {
          animator.SetBool("Show Text",true);  
        }
    }
}
