/*
 * Hands out a compute service for a given week number and application type.
 */
using Alterix.Common.PCL.Readers;

namespace Alterix.Common.PCL.Services
{
    public interface IServiceProvider
    {
        IComputeService GetComputeService(int weekNumber, ApplicationType type = ApplicationType.VeryPreterm | ApplicationType.NewBorn);
    }
}
