namespace CoreScripts.BaseScripts
{
    /// <summary>
    /// Деньги игрока: арифметика и сравнения идут через double
    /// </summary>
    public class SDouble
    {
        private readonly double value;

        public SDouble(double value)
        {
            this.value = value;
        }

        public static implicit operator double(SDouble sDouble) => sDouble.value;

        public static implicit operator SDouble(double value) => new SDouble(value);

        public override string ToString() => this.value.ToString();
    }
}
