/*
 * Reads rows from the CSV named by the first argument and skips rows with no gestational age. Each
 * remaining row is scored by a compute service chosen from its gestational week and the
 * application flags. The scores are written as CSV, then a PDF of charts is drawn with the
 * repository for the first scored row's week. A third argument of exactly "fetal" switches the
 * flags, the chart list and the report kind together. Main returns 1 on a usage error or when no
 * row is left, and 0 otherwise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Alterix.Common.PCL;
using Alterix.Common.PCL.Models;
using Alterix.Common.PCL.Readers;
using Alterix.Common.PCL.Services;
using Alterix.UI.Reporting.Services;

namespace Alterix.Example
{
    /// <summary>
    /// Scores the rows of a CSV file, then writes results.csv and report.pdf into a folder.
    /// Usage: Alterix.Example.exe input.csv output-folder [fetal]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: Alterix.Example.exe input.csv output-folder [fetal]");
                return 1;
            }

            // The match is exact and case-sensitive, so "Fetal" or any other third argument gives
            // the newborn path.
            var fetal = args.Length > 2 && args[2] == "fetal";
            // With both flags set, the week picks the repository; the repository tests show week
            // 32 giving VeryPreterm and week 33 giving NewBorn.
            var type = fetal ? ApplicationType.Fetal : ApplicationType.VeryPreterm | ApplicationType.NewBorn;
            var dataService = new DataImportExportService();
            var repositories = new RepositoryProvider();
            var services = new ServiceProvider(repositories);

            var results = new List<BatchResultRow>();
            // Result blocks until the import task finishes; a fault in the task surfaces here as
            // an exception.
            foreach (var row in dataService.ImportFromFile(args[0]).Result)
            {
                if (!row.IsValid)
                {
                    Console.WriteLine("Row {0} has no gestational age and is left out", row.Id);
                    continue;
                }

                // The service is looked up again for every row, because each row's week can select
                // a different reference set.
                results.Add(services.GetComputeService(row.GestationalWeek, type).Compute(row));
            }

            if (results.Count == 0)
            {
                Console.Error.WriteLine("No row to score");
                return 1;
            }

            // Creating an existing folder does nothing, so the output folder may already exist.
            Directory.CreateDirectory(args[1]);
            dataService.ExportToFile(args[1], "results.csv", results, type).Wait();
            Console.WriteLine("Wrote {0} scored rows to {1}", results.Count, Path.Combine(args[1], "results.csv"));

            var graphTypes = fetal
                ? new List<GraphType> { GraphType.HeadCircumference, GraphType.BiparietalDiameter, GraphType.OccipitofrontalDiameter, GraphType.AbdominalCircumference, GraphType.FemurLength }
                : new List<GraphType> { GraphType.BirthWeight, GraphType.Length, GraphType.HeadCircumference };
            // Item2 of the tuple is the repository and Item1 the type it was chosen for; every
            // chart uses the first result's repository and gender.
            var repository = repositories.GetRepository(results[0].Week, type).Item2;
            var reportPath = Path.Combine(args[1], "report.pdf");
            using (var stream = File.Create(reportPath))
            {
                new ReportingService(fetal ? ApplicationType.TwentyScan : ApplicationType.Newborn)
                    .RawExport(stream, "Alterix report", results[0].Gender, results, graphTypes, repository);
            }
            Console.WriteLine("Wrote a report of {0} measures to {1}", graphTypes.Count, reportPath);

            return 0;
        }
    }
}
