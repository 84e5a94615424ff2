/// <summary>
/// Window derived from WindowBase that adds only an empty constructor.
/// </summary>
public class JinxFanchengmiWindow : WindowBase
{
    public JinxFanchengmiWindow()
    {

    }
}
