/*
 * Computes one BatchResultRow from a single input DataRow on each call.
 */
using Alterix.Common.PCL.Models;

namespace Alterix.Common.PCL.Services
{
    public interface IComputeService
    {
        BatchResultRow Compute(DataRow row);
    }
}
