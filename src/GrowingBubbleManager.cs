/*
 * Spawns pot bubbles at random free child positions each time a sibling Counter triggers. Pot
 * calls UpdateBubbleDegree with the boiling degree, which shortens the counter interval and raises
 * the bubble speed. Each trigger then starts at most one bubble. Activate and Desactivate only
 * switch the counter on or off.
 */
using UnityEngine;
using System.Collections.Generic;

public class GrowingBubbleManager : MonoBehaviour {

    public PotBubble potBubblePrefab;

    private Counter generateBubbleCounter;

    public float maxBubbleAppearTimeSlot = 1f;
    public float minBubbleAppearTimeSlot = 0.8f;
    private float bubbleCurrentSpeed = 0.1f;
    private RandomList<BubblePosition> bubblePositionRandomList;

    void Start () {
        InitializePrefabGenerators();
        generateBubbleCounter = GetComponent<Counter>();
        generateBubbleCounter.OnCounterTrigger += OnCounterTrigger;
    }
    private void InitializePrefabGenerators()
    {
        List<BubblePosition> availablePositions = new List<BubblePosition>(GetComponentsInChildren<BubblePosition>());

        bubblePositionRandomList = new RandomList<BubblePosition>(availablePositions);

        foreach (BubblePosition position in bubblePositionRandomList.GetSource())
        {
            position.SetPotBubblePrefab(potBubblePrefab);
        }
    }

    void Update () {
	
	}

    public void Desactivate()
    {
        generateBubbleCounter.DesactiveCounter();
    }

    public void Activate()
    {
        generateBubbleCounter.ActiveCounter();
    }

    public void UpdateBubbleDegree( float boilingDegree)
    {
        // The interval runs from maxBubbleAppearTimeSlot at degree 0 to minBubbleAppearTimeSlot at
        // degree 1; with the defaults, degree 0.5 gives 0.5 * 0.2 + 0.8 = 0.9 seconds.
        float newEmissionRate = ( 1 -  boilingDegree ) * ( maxBubbleAppearTimeSlot - minBubbleAppearTimeSlot ) + minBubbleAppearTimeSlot;
        generateBubbleCounter.SetTimeDuration(newEmissionRate);

        

        // Speed never drops below 0.1, so bubbles still move when the heat is low.
        if(boilingDegree > 0.1f)
        {
            bubbleCurrentSpeed = boilingDegree;
        }
        else
        {
            bubbleCurrentSpeed = 0.1f;
        }
    }

    void OnCounterTrigger(Counter counter)
    {
        GenerateBubblesWithSpeed(bubbleCurrentSpeed);
    }

    void GenerateBubblesWithSpeed(float speed)
    {
        // Makes at most as many random draws as there are positions and spawns at the first free
        // one drawn; if no drawn position is free, nothing spawns on this trigger.
        for(int i = 0; i < bubblePositionRandomList.GetSource().Count; i++)
        {
            BubblePosition randomPosition = bubblePositionRandomList.GetAny();
            
            if(randomPosition.isFree)
            {
                randomPosition.GenerateBubbleWithSpeed(speed);

                break;
            }
        }
    }
}
