/*
 * Picks a repository either by application type alone or by week number, and returns it paired
 * with an ApplicationType.
 */
using Alterix.Common.PCL.Models;
using System;

namespace Alterix.Common.PCL.Readers
{
    public interface IRepositoryProvider
    {
        Tuple<ApplicationType, IRepository> GetRepository(ApplicationType type);
        /// <summary>
        /// The default type combines the VeryPreterm and NewBorn flags.
        /// </summary>
        Tuple<ApplicationType, IRepository> GetRepository(int weekNumber, ApplicationType type = ApplicationType.VeryPreterm | ApplicationType.NewBorn);
        Tuple<int, int> GetGestationalWeekRange(ApplicationType type = ApplicationType.VeryPreterm | ApplicationType.NewBorn);
    }
}
