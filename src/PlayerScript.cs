/*
 * Steers the ball sideways by drag, lifting it along a circular arc, and tracks progress toward
 * the Finish object. Each Update refreshes the progress slider, steers while GameManager's Comp is
 * off, spins the ball and moves the camera while Playable, and moves the ball forward once Comp is
 * set. ChangeMoveSpeed raises BallSpeed with each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour
{
    float startPointX, startDistance, currentDistance;
    Transform playerPos, endPos;
    public Slider igSlider;
    GameManager gm;
    public float BallSpeed = 27f;

    // 计数，用于逐步加速
    private int mCount = 0;
    // Use this for initialization
    void Start()
    {
        mCount = 0;
        playerPos = transform;
        endPos = GameObject.FindGameObjectWithTag("Finish").transform;
        startDistance = endPos.position.z - playerPos.position.z;
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        ProgressSliderSet();

        if (!gm.Comp)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Drag is measured in world x at depth 22 from this press point.
                startPointX = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 0, 22)).x;
            }
            if (Input.GetMouseButton(0))
            {
                float ballPositionX = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 0, 22)).x - startPointX;
                // Moves only a fraction of the gap each frame, so the ball trails the finger;
                // startPointX advances by the same amount so the gap shrinks.
                float moveDestanceX = Mathf.Lerp(0, ballPositionX, Time.deltaTime * 10);

                startPointX += moveDestanceX;
                var pos = transform.position;
                var newx = moveDestanceX + pos.x;

                newx = Mathf.Clamp(newx, -1.9f, 1.9f);
                float y = GetCircleOfferYByX(newx);

                transform.position = new Vector3(newx, y, transform.position.z);
            }
        }

        if (gm.Playable)
        {
            //球自转
            transform.GetChild(0).Rotate(0, -30, 0);
            transform.GetChild(3).Rotate(0, -30, 0);
            transform.GetChild(3).GetComponent<LittleBallScript>().StartMove();

            //摄像机向前
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + Time.smoothDeltaTime * BallSpeed);
        }
        if (gm.Comp)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + Time.smoothDeltaTime * BallSpeed);
        }
    }
    private void ProgressSliderSet()
    {
        if (endPos == null)
        {
            endPos = GameObject.FindGameObjectWithTag("Finish").transform;
            return;
        }
        currentDistance = endPos.position.z - playerPos.position.z;

        if (playerPos.position.z < endPos.position.z)
        {
            // Fraction of the track covered: starting 100 units away with 25 left gives 0.75.
            igSlider.value = 1 - (currentDistance / startDistance);
        }

    }

    // 计算给x应该给出的y值
    float GetCircleOfferYByX(float x)
    {
        if (x > 2)
        {
            x = 2;
        }
        else if (x < -2)
        {
            x = -2;
        }

        // Lower half of a circle of radius 2 centred at height 4: x = 0 gives 2, x = ±1.9 gives
        // about 3.38. The clamp keeps the square root's argument non-negative.
        return 4 - Mathf.Sqrt(4 - (x * x));
    }


    // 速度改变，逐渐趋近于37
    public void ChangeMoveSpeed()
    {
        mCount++;
        // The first call gives about 27.1 and the hundredth gives 32; speed approaches 37 but
        // never reaches it.
        BallSpeed = 27f + 10*((float)mCount / (mCount + 100));
    }
}
