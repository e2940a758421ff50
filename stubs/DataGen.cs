// Stand-in for the plotting core: data generation helpers.
namespace ScottPlot
{
    public static class DataGen
    {
        public static double[] Zeros(int pointCount) => new double[pointCount];
    }
}
