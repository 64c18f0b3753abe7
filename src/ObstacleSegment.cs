/*
 * Segment that also carries an Obstacle reference for other code.
 */
using UnityEngine;

public class ObstacleSegment : Segment
{
    public Obstacle obstacle;
}
