using UnityEngine;

[System.Serializable]
public class PartTransform
{
    public float angleFromOriginX;
    public float angleFromOriginY; // vertical angle for position
    public float angleFromOriginZ;

    public float distanceFromOrigin; // how far from the center of the shape

    public float rollAmount; // once the part looks at the centre, how much it is rolled around its forward axis
    
    public PartTransform(float angleX, float angleY, float angleZ, float distance, float roll = 0)
    {
        angleFromOriginX = angleX;
        angleFromOriginY = angleY;
        angleFromOriginZ = angleZ;
        distanceFromOrigin = distance;
        rollAmount = roll;
    }

    public Quaternion rotationWhenPointingAtOrigin()
    {
        // Negated so the part faces inward, toward the centre of the shape.
        Vector3 worldPosition = -PositionFromPartTransform();
        Vector3 normalisedPosition = worldPosition.normalized;

        Quaternion rotation = Quaternion.LookRotation(normalisedPosition);
        // Roll is applied after the look rotation, so it spins the part around its own forward
        // axis.
        rotation = rotation * Quaternion.AngleAxis(rollAmount, Vector3.forward);

        return rotation;
    }

    public Vector3 PositionFromPartTransform()
    {
        /*
         * Converts the angles (in degrees) and the distance into a point on a sphere around the origin.
         * The Z angle is measured from the depth axis and the Y angle around it; both are converted
         * to radians, combined into a unit direction and then scaled by the distance.
         */ 

        float zInRadians = angleFromOriginZ * Mathf.Deg2Rad;
        // The X angle takes no part in the position.
        float yInRadians = angleFromOriginY * Mathf.Deg2Rad;

        float horizontalCo = Mathf.Sin(zInRadians) * Mathf.Cos(yInRadians) * distanceFromOrigin;
        float verticalCo = Mathf.Sin(zInRadians) * Mathf.Sin(yInRadians) * distanceFromOrigin;
        float depthCo = Mathf.Cos(zInRadians) * distanceFromOrigin;

        return new Vector3(horizontalCo, verticalCo, depthCo);
    }

    public void GenerateRandomPosition(float maxDistance, int index, int maxIndex)
    {
        //algorithm will distribute first 70% of pieces equally around a sphere, evenly distributed
        //remaining 30%, randomly positioned.

        if(index < (maxIndex * 0.7f))
        {   
            // Integer division: with maxIndex 7 the step is 51, not 51.4, so the rings do not
            // close exactly at 360. maxIndex must not be zero.
            angleFromOriginX =  ((360 / maxIndex) * index);
            angleFromOriginY = (360 / maxIndex ) * Random.Range(0, maxIndex) + Random.Range(-10,10);
            angleFromOriginZ = (360/maxIndex) * index + Random.Range(-10,10);
        }
        else
        {
            angleFromOriginX = Random.Range(0, 360);
            angleFromOriginY = Random.Range(0, 360);
            angleFromOriginZ = Random.Range(0,360);
        }

        //Pythagoras of the distance means that we can chalk out more pieces within the circumference.
        float hypotenuse = maxDistance * maxDistance;
        // Drawing the squared radius and then taking the root spreads parts evenly over area
        // instead of bunching them near the centre. With maxDistance 10, a draw of 25 gives
        // distance 5.
        float randomPoint = Random.Range(0.0f, hypotenuse);
        distanceFromOrigin = Mathf.Sqrt(randomPoint);
        rollAmount = Random.Range(0, 360);
    }

    public void PartTransformFromPosition(Vector3 worldPosition)
    {
        // Abs and Atan give only 0 to 90 degrees, so quadrant and sign are lost. A zero adjacent
        // component gives infinity, and atan of that is 90.
        angleFromOriginX = AngleFromPoint(worldPosition.y, worldPosition.z);
        angleFromOriginY = AngleFromPoint(worldPosition.z, worldPosition.x);
        angleFromOriginZ = AngleFromPoint(worldPosition.y, worldPosition.x);
        distanceFromOrigin = Vector3.Distance(Vector3.zero, worldPosition);
    }

    private float AngleFromPoint(float opposite, float adjacent)
    { 
        
        float theta = Mathf.Abs(opposite/adjacent);
        float phi = Mathf.Atan(theta);

        return Mathf.Rad2Deg * phi;
    }
}
