/*
 * Plays an idle tween with a gate sound at random 1 to 4 second gaps until StartMove is called,
 * then stops tween 1 and never idles again. Update drives the countdown in mDisTime, which starts
 * at 0.2 seconds.
 */
using Cheetah.Common.Tween;
using UnityEngine;

public class LittleBallScript : MonoBehaviour
{
    [SerializeField] TweenComponent _tween;

    bool isMove = false;
    // Use this for initialization
    void Start()
    {
        isMove = false;
    }

    // Update is called once per frame
    void Update()
    {
        CheckIdel();
    }

    float mDisTime = 0.2f;
    public void StartMove()
    {
        if (isMove) return;
        isMove = true;
        _tween.StopTween(1, true);
    }

    public void PlayJump()
    {
        _tween.PlayTween(0);
    }

    void CheckIdel()
    {
        if (isMove) return;
        if (mDisTime <= 0)
        {
            mDisTime = Random.Range(1f, 4f);
            PlayIdel();
            return;
        }
        mDisTime -= Time.deltaTime;
    }

    void PlayIdel()
    {
        AudioManager._AudInstance.GateCol.Play(); 
        _tween.PlayTween(1);
    }
}
