namespace NavXtender
{
    //the NAV client window that a company is looked up for
    public class NavParent
    {
    }
}
