namespace DrivingTest
{
}
