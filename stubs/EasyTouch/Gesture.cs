// Stand-in for EasyTouch's Gesture, which the scripts take only as a parameter type.
namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
    }
}
