/*
 * Animates one rolling digit column: a list of sprites spaced Distance apart vertically, laid out
 * by SetSpritePosition so that the sprite at a given index sits at y 0. moveDown tweens this
 * object upward, and while it rises Update moves the topmost sprite to just below the lowest one
 * each time another Distance is passed, so the column repeats without end. When the tween
 * finishes, finishReset snaps the object back, re-lays the sprites around TargetNum and runs the
 * callback half a second later. Sprites and Distance must be set before SetSpritePosition, and
 * Start must run before moveDown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoneyCatNumTween : MonoBehaviour
{
    public delegate void FinishedCallback();

    public FinishedCallback callback;

    private List<Transform> _sprites;
    private float _distance;
    private int _startNum;
    private float _posX;
    private float _moveTime;
    private int _targetNum;

    private TweenPosition tweenMove;


    public List<Transform> Sprites
    {
        get { return _sprites; }
        set { _sprites = value; }
    }

    public float Distance
    {
        get { return _distance; }
        set { _distance = value; }
    }

    public int StartNum
    {
        get { return _startNum; }
        set { _startNum = value; }
    }

    public float PosX
    {
        get { return _posX; }
        set { _posX = value; }
    }

    public float MoveTime
    {
        get { return _moveTime; }
        set { _moveTime = value; }
    }

    public int TargetNum
    {
        get { return _targetNum; }
        set { _targetNum = value; }
    }
	// Use this for initialization
	void Start () 
	{
        // The tween is created disabled and is only enabled by moveDown; finishReset is hooked to
        // it once, here.
        tweenMove = gameObject.AddComponent<TweenPosition>();
        tweenMove.enabled = false;

        EventDelegate.Add(tweenMove.onFinished, finishReset);
	}

    /// <summary>
    /// curConst counts the Distance steps already recycled, and maxIndex is the index of the
    /// current top sprite.
    /// </summary>
    private int curConst = 0;
    private int maxIndex = 0;
    private Transform maxTrans;
    private Transform minTrans;



    public void moveDown()
    {
        // A negative target leaves the column where it is.
        if(_targetNum < 0)
            return;
        tweenMove.enabled = true;

        float height;

        if (_targetNum - _startNum >= 0)
        {
            // Moves up by the digit difference plus Count × MoveTime full cycles, so MoveTime also
            // sets how many extra cycles spin. With 10 sprites, Distance 40, a roll from 3 to 7
            // and MoveTime 2: 160 + 800 = 960, which is 24 steps and lands on 7.
            height = (_targetNum - _startNum) * _distance + _sprites.Count * _distance * _moveTime;
        }
        else
        {
            // This branch adds one extra full cycle, so the column still rolls upward to the
            // lower digit.
            height = _sprites.Count * _distance + (_targetNum - _startNum) * _distance + _sprites.Count * _distance * _moveTime;
        }

        tweenMove.from = transform.localPosition;
        // The end y is the height itself and not from plus height; finishReset returns the object
        // to from, so each roll starts from the same rest position.
        tweenMove.to = new Vector3(_posX, height, 0);
        tweenMove.tweenFactor = 0;
        tweenMove.duration = _moveTime;

        // The curve leaves the start with slope 1.8 and reaches the end flat, so the roll starts
        // fast and eases into the target.
        Keyframe []kfarr=new Keyframe[] { new Keyframe(0.0f,0.0f),new Keyframe(1.0f,1.0f) };
        kfarr[0].inTangent=0.0f;
        kfarr[0].outTangent = 1.8f;
        kfarr[1].inTangent = 0.0f;
        kfarr[1].outTangent = 0.0f;

        AnimationCurve toCurve = new AnimationCurve(kfarr);

        tweenMove.animationCurve = toCurve;

        tweenMove.PlayForward();
    }

    void finishReset()
    {
        // Moving the object back and laying the sprites out around the target keep the same digit
        // visible once the tween ends.
        transform.localPosition = tweenMove.from;
        tweenMove.enabled = false;
        curConst = 0;
        maxIndex = 0;
        SetSpritePosition(_targetNum);
        if (callback != null)
        {
            // The callback fires 0.5 s later and is cleared after it runs, so each assigned
            // callback runs at most once.
            Invoke("dealyCallBack", 0.5f);
        }
    }

    void dealyCallBack()
    {
        callback();
        callback = null;
        CancelInvoke("dealyCallBack");
    }

	// Update is called once per frame
	void Update ()
	{
	    // Each time the column passes another multiple of Distance, the top sprite has scrolled
	    // past and is moved one Distance below the lowest. The next index then becomes the new
	    // top, because SetSpritePosition places higher indices lower.
	    if (transform.localPosition.y > _distance * curConst)
	    {
	        curConst++;
            maxTrans.localPosition = new Vector3(minTrans.localPosition.x, minTrans.localPosition.y - _distance, minTrans.localPosition.z);
	        minTrans = maxTrans;

	        maxIndex++;
            if (maxIndex >= _sprites.Count)
            {
                maxIndex = 0;
            }
	        maxTrans = _sprites[maxIndex];
	    }
	}

    void OnDestroy()
    {
        // Cancels any delayed callback that is still pending.
        CancelInvoke("dealyCallBack");
    }

    public void SetSpritePosition(int num)
	{
        maxTrans = _sprites[0];
        minTrans = _sprites[0];

	    for (int i = 0; i < _sprites.Count; i++)
	    {
            // Offset of sprite i from num, wrapped into -Count/2..Count/2. With 10 sprites and num
            // 3, index 9 gives 6, wrapped to -4, so it sits 4 steps above; index 8 stays at 5, so
            // it sits 5 steps below.
            int subValue = (i - num) ;
            if (subValue > (_sprites.Count / 2))
            {
                subValue -= _sprites.Count;
            }
            if (subValue < (-(_sprites.Count / 2)))
            {
                subValue += _sprites.Count;
            }

            if (subValue <= _sprites.Count / 2 && subValue >= -(_sprites.Count / 2))
            {
                _sprites[i].localPosition = new Vector3(_sprites[i].localPosition.x,-subValue * _distance,_sprites[i].localPosition.z);
            }
            else
            {
                // Only reached when num is outside 0..Count-1, because one wrap may then leave the
                // offset out of range; such a sprite is parked 4 steps up.
                _sprites[i].localPosition = new Vector3(_sprites[i].localPosition.x, 4 * _distance, _sprites[i].localPosition.z);
            }
            
            // Tracks the highest and lowest sprites for Update's recycling; on a tie the earlier
            // index is kept.
            if (_sprites[i].localPosition.y > maxTrans.localPosition.y)
            {
                maxTrans = _sprites[i];
                maxIndex = i;
            }

            if (_sprites[i].localPosition.y < minTrans.localPosition.y)
            {
                minTrans = _sprites[i];
            }
	    }
	}
}
