// Stands in for the scene file of the level "empty": the blank level the loader passes through.
public static class EmptyLevel
{
    public static void Build() { }
}
