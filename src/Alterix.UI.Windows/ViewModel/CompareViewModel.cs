/*
 * Shows per-measurement results for a set of data rows and drives the graph view through the
 * messenger. An UpdateResultMessage stores the gender and rows, runs each row through a compute
 * service and fills five fixed comparison items (head circumference, biparietal diameter,
 * occipitofrontal diameter, abdominal circumference, femur length) with one formatted value,
 * z-score and centile per row. Choosing an item, and each rebuild after new data or a language
 * change, sends a ShowGraphMessage with the gender, the chosen graph type and the computed rows. A
 * ShowSelectionMessage picks one row and sets the title from its gestational age.
 */
using GalaSoft.MvvmLight.Messaging;
using Alterix.Common.PCL;
using Alterix.UI.Windows.Messages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight;
using Alterix.UI.Windows.Models;
using Alterix.Common.PCL.Models;
using Alterix.Common.PCL.Services;
using Alterix.Common.PCL.Extensions;

namespace Alterix.UI.Windows.ViewModel
{
    public class CompareViewModel : BaseViewModel
    {
        private readonly Alterix.Common.PCL.Services.IServiceProvider _serviceProvider;
        private bool _isVisible;
        private int? _index;
        private SelectableItem<ComparisonResultItem> _selectedType;
        /// <summary>
        /// One computed row per input row, in input order; the whole list goes out with every
        /// ShowGraphMessage.
        /// </summary>
        private List<BatchResultRow> _results;
        private string _title;
        /// <summary>
        /// Kept from the last UpdateResultMessage so that a culture change can recompute the same
        /// data.
        /// </summary>
        private Gender _currentGender;
        private List<DataRow> _currentData;

        public CompareViewModel(IMessenger messenger, Alterix.Common.PCL.Services.IServiceProvider serviceProvider) : base(messenger)
        {
            _serviceProvider = serviceProvider;
            MessengerInstance.Register<UpdateResultMessage>(this, UpdateResult);
            // About, batch comparison and help messages hide this view; only UpdateResultMessage
            // makes it visible.
            MessengerInstance.Register<ShowAboutMessage>(this, (x) => { IsVisible = false; });
            MessengerInstance.Register<ShowBatchComparison>(this, (x) => { IsVisible = false; });
            MessengerInstance.Register<ShowSelectionMessage>(this, (x) => { ChangeCurrent(x); });
            MessengerInstance.Register<ShowHelpMessage>(this, (x) => { IsVisible = false; });

            ComparisonList = new ObservableCollection<SelectableItem<ComparisonResultItem>>();
            BuildTranslatedItems();

        }

        private void ChangeCurrent(ShowSelectionMessage x)
        {
            Index = x.Index;

            // The selection is saved before the list is refreshed and assigned back afterwards.
            // The setter sends ShowGraphMessage even when the value is unchanged, so the graph is
            // redrawn for the same type.
            var selectedType = _selectedType;
            ComparisonList.TriggerChangeOnAll();
            SelectedType = selectedType;

            // GestationalAge is in days and is split into weeks + days, e.g. 275 gives "39 + 2";
            // the first format argument is left empty. This needs _currentData from an earlier
            // UpdateResultMessage, and x.Index must fall inside it.
            Title = string.Format("RESULT_TITLE_PMA".GetTranslation(), string.Empty, string.Format("{0} + {1}", _currentData[x.Index].GestationalAge / 7, (_currentData[x.Index].GestationalAge % 7)));
        }

        public string Title
        {
            get { return _title; }
            set
            {
                Set(() => Title, ref _title, value);
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                Set(() => IsVisible, ref _isVisible, value);
            }
        }
        public int? Index
        {
            get { return _index; }
            set
            {
                Set(() => Index, ref _index, value);
            }
        }
        public ObservableCollection<SelectableItem<ComparisonResultItem>> ComparisonList { get; set; }

        public SelectableItem<ComparisonResultItem> SelectedType
        {
            get { return _selectedType; }
            set
            {
                Set(() => SelectedType, ref _selectedType, value);

                // Sends on every assignment of a non-null item, using the gender and results from
                // the last update.
                if (SelectedType != null)
                    MessengerInstance.Send(new ShowGraphMessage(_currentGender, SelectedType.Value.Type, _results));
            }
        }

        protected override void CultureHasChanged(CultureChangeMessage message)
        {
            // Labels are rebuilt in the new language first. UpdateResult then rebuilds and refills
            // them when data exists, or leaves them unfilled when no data has arrived yet.
            BuildTranslatedItems();
            UpdateResult(_currentGender, _currentData);

            base.CultureHasChanged(message);
        }

        private void UpdateResult(UpdateResultMessage message)
        {
            IsVisible = true;

            _currentGender = message.Gender;
            _currentData = message.Values;

            UpdateResult(_currentGender, _currentData);
        }

        private void UpdateResult(Gender gender, List<DataRow> currentData)
        {
            if (currentData != null)
            {
                // Fresh items replace the old ones, so values from an earlier run are dropped with
                // them. Each of the five types looked up below is therefore present.
                BuildTranslatedItems();
                _results = new List<BatchResultRow>();

                foreach (var item in currentData)
                {
                    // A service is fetched for each row's own gestational week, always with the
                    // Reference application type.
                    var computeService = _serviceProvider.GetComputeService(item.GestationalWeek, ApplicationType.Reference);
                    var localResult = computeService.Compute(item);

                    // Head circumference
                    var hc = ComparisonList.First(cl => cl.Value.Type == GraphType.HeadCircumference).Value;
                    // Each list gains exactly one entry per row, so position i in Values, ZScores
                    // and Centiles of every item matches currentData[i] and _results[i]. A missing
                    // measurement adds null rather than being skipped; a value of 312 becomes "312
                    // mm".
                    hc.Values.Add(localResult.HeadCircumference == null ? null : $"{localResult.HeadCircumference} mm");
                    hc.ZScores.Add(localResult.HeadCircumferenceZScore);
                    hc.Centiles.Add(localResult.HeadCircumferenceCentile);

                    // Biparietal diameter
                    var bpd = ComparisonList.First(cl => cl.Value.Type == GraphType.BiparietalDiameter).Value;
                    bpd.Values.Add(localResult.BiparietalDiameter == null ? null : $"{localResult.BiparietalDiameter} mm");
                    bpd.ZScores.Add(localResult.BiparietalDiameterZScore);
                    bpd.Centiles.Add(localResult.BiparietalDiameterCentile);

                    // Occipitofrontal diameter
                    var ofd = ComparisonList.First(cl => cl.Value.Type == GraphType.OccipitofrontalDiameter).Value;
                    ofd.Values.Add(localResult.OccipitofrontalDiameter == null ? null : $"{localResult.OccipitofrontalDiameter} mm");
                    ofd.ZScores.Add(localResult.OccipitofrontalDiameterZScore);
                    ofd.Centiles.Add(localResult.OccipitofrontalDiameterCentile);

                    // Abdominal circumference
                    var ac = ComparisonList.First(cl => cl.Value.Type == GraphType.AbdomenCircumference).Value;
                    ac.Values.Add(localResult.AbdominalCircumference == null ? null : $"{localResult.AbdominalCircumference} mm");
                    ac.ZScores.Add(localResult.AbdominalCircumferenceZScore);
                    ac.Centiles.Add(localResult.AbdominalCircumferenceCentile);

                    // Femur length
                    var femur = ComparisonList.First(cl => cl.Value.Type == GraphType.FemurLength).Value;
                    femur.Values.Add(localResult.FemurLength == null ? null : $"{localResult.FemurLength} mm");
                    femur.ZScores.Add(localResult.FemurLengthZScore);
                    femur.Centiles.Add(localResult.FemurLengthCentile);

                    _results.Add(localResult);
                }

                // Head circumference, the first item built, becomes the default; this assignment
                // already sends one ShowGraphMessage through the setter.
                SelectedType = ComparisonList.First();
                // A single row is selected automatically as index 0; with several rows or none,
                // nothing is selected.
                if (currentData.Count == 1)
                    Index = 0;
                else
                    Index = null;

                // Sends a second ShowGraphMessage with the gender passed in. In both callers that
                // gender equals _currentGender.
                MessengerInstance.Send(new ShowGraphMessage(gender, SelectedType.Value.Type, _results));
            }
        }

        /// <summary>
        /// Item order sets the display order and the default selection. Labels come from
        /// translation keys in the current culture.
        /// </summary>
        private void BuildTranslatedItems()
        {
            ComparisonList.Clear();
            ComparisonList.Add(new SelectableItem<ComparisonResultItem> { Display = "MANUAL_ENTRY_FHC".GetTranslation(), Value = new ComparisonResultItem() { Type = GraphType.HeadCircumference } });
            ComparisonList.Add(new SelectableItem<ComparisonResultItem> { Display = "MANUAL_ENTRY_BPD".GetTranslation(), Value = new ComparisonResultItem(){ Type = GraphType.BiparietalDiameter } });
            ComparisonList.Add(new SelectableItem<ComparisonResultItem> { Display = "MANUAL_ENTRY_OFD".GetTranslation(), Value = new ComparisonResultItem(){ Type = GraphType.OccipitofrontalDiameter } });
            ComparisonList.Add(new SelectableItem<ComparisonResultItem> { Display = "MANUAL_ENTRY_AC".GetTranslation(), Value = new ComparisonResultItem(){ Type = GraphType.AbdomenCircumference } });
            ComparisonList.Add(new SelectableItem<ComparisonResultItem> { Display = "MANUAL_ENTRY_FL".GetTranslation(), Value = new ComparisonResultItem(){ Type = GraphType.FemurLength } });
        }
    }

}
