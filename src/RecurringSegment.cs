using UnityEngine;

public class RecurringSegment : Segment
{
    public Segment recurringSegment;
    public Segment endSegment;

    public int min = 1;
    public int max = 1;
	
    public int count = 1;
    // Auxiliary accessor to count varaible
    public int Count
    {
        get {return count;}
    }
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void SetRandomCount()
    {
        SetRandomCount(min, max);
    }

    public void SetRandomCount(int min, int max)
    {
        if (min == max)
        {
            count = min;
        }
        else
        {
            count = Random.Range(min, max + 1);
        }
    }
}
