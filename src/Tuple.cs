namespace LORROTEC
{
    /// <summary>
    /// A pair of values.
    /// </summary>
    public class Tuple<T1, T2>
    {
        public T1 Item1 { get; set; }
        public T2 Item2 { get; set; }

        public Tuple()
        {
        }

        public Tuple(T1 a_Item1, T2 a_Item2)
        {
            Item1 = a_Item1;
            Item2 = a_Item2;
        }
    }
}
