/*
 * Builds a pet-fosterage occupancy calendar: a row of date headers, three per-day summary rows,
 * and one row per room with one cell per day holding that room's booking. Refresh runs the whole
 * pipeline in order: apply search defaults, load rooms (cached after the first call), fetch
 * appointments page by page, then build columns, summary rows and room rows from the shared
 * Appointments and currentTables lists. Changing the room filter rebuilds only the room rows from
 * the appointments already held, while changing the area asks the host to refresh through a
 * callback. Two small view models for a date header and a realtime area tile sit alongside.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeltaLin.Core;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Infrastructure;

namespace PeltaLin.PetFosterageModule.ViewModels
{
    /// <summary>
    /// Date range, area and room filter are bindable state; nothing is fetched until Refresh is
    /// called, and date changes alone do not rebuild the grid.
    /// </summary>
    public class PetFosterageCalendarViewModel : Bindable
    {
        private const long PetFosterageAppointmentType = 1;
        private const int PetFosterageAreaType = 1;
        private const int DefaultDayCount = 8;
        /// <summary>
        /// The filter modes are plain ints; RoomFilterAll's value 0 also serves as the "all areas"
        /// key in AreaOptions and as the threshold in the area comparison in LoadRooms.
        /// </summary>
        private const int RoomFilterAll = 0;
        private const int RoomFilterReserved = 1;
        private const int RoomFilterEmpty = 2;

        private List<RestaurantArea> allAreas = new List<RestaurantArea>();
        private List<RestaurantTable> allTables = new List<RestaurantTable>();
        /// <summary>
        /// Subset of allTables for the selected area, recomputed on every LoadRooms call; every
        /// grid row and summary count is based on it.
        /// </summary>
        private List<RestaurantTable> currentTables = new List<RestaurantTable>();
        private readonly Action<RestaurantTable, AppointmentModel, DateTime> openAppointment;
        private readonly Action requestRefresh;
        /// <summary>
        /// Guards the one-time room load and stops filter changes from building rows before any
        /// rooms exist.
        /// </summary>
        private bool hasLoadedRooms;
        private int roomFilterMode;
        private string searchKey;
        private DateTime startDate;
        private int dayCount;
        private Dictionary<long, string> areaOptions;
        private long currentAreaUid;
        private ObservableCollection<PetFosterageDateColumnViewModel> dateColumns;
        private ObservableCollection<PetFosterageSummaryRowViewModel> summaryRows;
        private ObservableCollection<PetFosterageRoomRowViewModel> roomRows;

        /// <summary>
        /// roomFilterMode starts at 0 (All), so switching to Reserved here does raise the filter
        /// notifications, but rows are not rebuilt because no rooms are loaded yet.
        /// </summary>
        public PetFosterageCalendarViewModel(Action<RestaurantTable, AppointmentModel, DateTime> openAppointment, Action requestRefresh, DateTime startDate)
        {
            this.openAppointment = openAppointment;
            this.requestRefresh = requestRefresh;
            this.startDate = startDate.Date;
            DayCount = DefaultDayCount;
            SetRoomFilterMode(RoomFilterReserved, false);
            Appointments = new List<AppointmentModel>();
        }

        public List<AppointmentModel> Appointments { get; private set; }

        /// <summary>
        /// Setting the start keeps DayCount, so EndDate shifts with it; the grid is not rebuilt
        /// until the next Refresh.
        /// </summary>
        public DateTime StartDate
        {
            get { return startDate; }
            set
            {
                startDate = value.Date;
                RaiseNotifyPropertyChanged("StartDate");
                RaiseNotifyPropertyChanged("EndDate");
                RaiseNotifyPropertyChanged("DateRangeText");
            }
        }

        public int DayCount
        {
            get { return dayCount; }
            set
            {
                // Zero or negative counts fall back to the default of 8 days rather than producing
                // an empty range.
                dayCount = value <= 0 ? DefaultDayCount : value;
                RaiseNotifyPropertyChanged("DayCount");
                RaiseNotifyPropertyChanged("EndDate");
                RaiseNotifyPropertyChanged("DateRangeText");
            }
        }

        /// <summary>
        /// EndDate is inclusive: a start of Jan 1 with DayCount 8 gives Jan 8. The setter clamps to
        /// StartDate and derives DayCount, so an end of Jan 10 gives 9 whole days + 1 = 10.
        /// </summary>
        public DateTime EndDate
        {
            get { return StartDate.AddDays(DayCount - 1); }
            set
            {
                var endDate = value.Date;
                if (endDate < StartDate)
                    endDate = StartDate;
                DayCount = (int)(endDate - StartDate).TotalDays + 1;
                RaiseNotifyPropertyChanged("EndDate");
                RaiseNotifyPropertyChanged("DateRangeText");
            }
        }

        public string DateRangeText
        {
            get { return StartDate.ToString("yyyy-MM-dd") + "  至  " + EndDate.ToString("yyyy-MM-dd"); }
        }

        public Dictionary<long, string> AreaOptions
        {
            get { return areaOptions; }
            set
            {
                areaOptions = value;
                RaiseNotifyPropertyChanged("AreaOptions");
            }
        }

        /// <summary>
        /// Assigning from the view goes through SetCurrentAreaUid with refresh enabled, so a real
        /// change triggers the host's refresh callback.
        /// </summary>
        public long CurrentAreaUid
        {
            get { return currentAreaUid; }
            set { SetCurrentAreaUid(value, true); }
        }

        public ObservableCollection<PetFosterageDateColumnViewModel> DateColumns
        {
            get { return dateColumns; }
            set
            {
                dateColumns = value;
                RaiseNotifyPropertyChanged("DateColumns");
            }
        }

        public ObservableCollection<PetFosterageSummaryRowViewModel> SummaryRows
        {
            get { return summaryRows; }
            set
            {
                summaryRows = value;
                RaiseNotifyPropertyChanged("SummaryRows");
            }
        }

        public ObservableCollection<PetFosterageRoomRowViewModel> RoomRows
        {
            get { return roomRows; }
            set
            {
                roomRows = value;
                RaiseNotifyPropertyChanged("RoomRows");
            }
        }

        /// <summary>
        /// Clearing this flag selects All, never Empty.
        /// </summary>
        public bool ShowOnlyReservedRooms
        {
            get { return roomFilterMode == RoomFilterReserved; }
            set { SetRoomFilterMode(value ? RoomFilterReserved : RoomFilterAll, true); }
        }

        /// <summary>
        /// These three behave like radio buttons: assigning false is ignored, and the mode only
        /// moves when another option is set to true.
        /// </summary>
        public bool IsShowAllRooms
        {
            get { return roomFilterMode == RoomFilterAll; }
            set
            {
                if (value)
                    SetRoomFilterMode(RoomFilterAll, true);
            }
        }

        public bool IsShowReservedRooms
        {
            get { return roomFilterMode == RoomFilterReserved; }
            set
            {
                if (value)
                    SetRoomFilterMode(RoomFilterReserved, true);
            }
        }

        public bool IsShowEmptyRooms
        {
            get { return roomFilterMode == RoomFilterEmpty; }
            set
            {
                if (value)
                    SetRoomFilterMode(RoomFilterEmpty, true);
            }
        }

        /// <summary>
        /// The order matters. The search check runs before LoadRooms because it can reset the area
        /// that currentTables is filtered by, and appointments must be loaded before the grid
        /// builders read them. Returns true when the query produced no message.
        /// </summary>
        public bool Refresh(string key, out string msg)
        {
            searchKey = key;
            AutoCheckReservedRoomFilterForSearch();
            LoadRooms();
            Appointments = QueryAppointments(out msg);
            BuildDateColumns();
            BuildSummaryRows();
            BuildRoomRows();
            return string.IsNullOrEmpty(msg);
        }

        /// <summary>
        /// Starts at today and spans 30 days forward, today through today + 29.
        /// </summary>
        public void ShowLast30Days()
        {
            StartDate = DateTime.Now.Date;
            DayCount = 30;
        }

        public void ShowToday()
        {
            StartDate = DateTime.Now.Date;
            DayCount = DefaultDayCount;
        }

        /// <summary>
        /// Negative values move the range back; the grid updates only on the next Refresh.
        /// </summary>
        public void MoveDate(int days)
        {
            StartDate = StartDate.AddDays(days);
        }

        public void SetReservedFilter(bool rebuildRoomRows)
        {
            SetRoomFilterMode(RoomFilterReserved, rebuildRoomRows);
        }

        /// <summary>
        /// Prefers the first room in the current area with no booking on StartDate; otherwise falls
        /// back to the first room, or null when the area has none.
        /// </summary>
        public RestaurantTable GetFirstAvailableTable()
        {
            return currentTables.FirstOrDefault(o => !GetAppointmentsForTableDate(o.UId, StartDate).Any())
                ?? currentTables.FirstOrDefault();
        }

        /// <summary>
        /// markNumber carries the room uid as text. The lookup searches all tables after the
        /// current area's, so an appointment in a filtered-out area still resolves.
        /// </summary>
        public RestaurantTable GetTableByAppointment(AppointmentModel appointment)
        {
            if (appointment == null)
                return null;
            var tableUid = ParseLong(appointment.markNumber);
            return currentTables.FirstOrDefault(o => o.UId == tableUid)
                ?? allTables.FirstOrDefault(o => o.UId == tableUid);
        }

        /// <summary>
        /// A non-empty search clears the area to 0 without the callback, since Refresh is already
        /// running, and forces Reserved so only rooms with matching bookings appear.
        /// </summary>
        private void AutoCheckReservedRoomFilterForSearch()
        {
            if (string.IsNullOrWhiteSpace(searchKey))
                return;
            SetCurrentAreaUid(0, false);
            SetRoomFilterMode(RoomFilterReserved, false);
        }

        /// <summary>
        /// Returning early on an unchanged value avoids a redundant refresh request.
        /// </summary>
        private void SetCurrentAreaUid(long value, bool refresh)
        {
            if (currentAreaUid == value)
                return;
            currentAreaUid = value;
            RaiseNotifyPropertyChanged("CurrentAreaUid");
            if (refresh && requestRefresh != null)
                requestRefresh();
        }

        /// <summary>
        /// All four flags derive from the same field, so each is re-announced on any change.
        /// </summary>
        private void SetRoomFilterMode(int value, bool rebuildRoomRows)
        {
            if (roomFilterMode == value)
                return;
            roomFilterMode = value;
            RaiseNotifyPropertyChanged("ShowOnlyReservedRooms");
            RaiseNotifyPropertyChanged("IsShowAllRooms");
            RaiseNotifyPropertyChanged("IsShowReservedRooms");
            RaiseNotifyPropertyChanged("IsShowEmptyRooms");
            if (rebuildRoomRows)
                RebuildRoomRowsForFilter();
        }

        private void RebuildRoomRowsForFilter()
        {
            if (!hasLoadedRooms)
                return;
            BuildRoomRows();
        }

        /// <summary>
        /// Areas and tables are read once per view model. Options are keyed by area uid with 0 for
        /// all areas; a repeated uid keeps the last name. The table query is skipped when there are
        /// no areas.
        /// </summary>
        private void LoadRooms()
        {
            if (!hasLoadedRooms)
            {
                var areaRepository = CreateAreaRepository();
                var tableRepository = CreateTableRepository();
                allAreas = areaRepository.GetRangesBySortNo(PetFosterageAreaType).ToList();
                var options = new Dictionary<long, string>();
                options.Add(RoomFilterAll, LocalizeExtensions.Localize("全部房型"));
                foreach (var area in allAreas)
                {
                    options[area.UId] = area.Name;
                }
                AreaOptions = options;
                var areaUids = allAreas.Select(o => o.UId).ToArray();
                allTables = areaUids.Any() ? tableRepository.GetRangesByAreaSort(PetFosterageAreaType, areaUids).ToList() : new List<RestaurantTable>();
                hasLoadedRooms = true;
            }
            currentTables = CurrentAreaUid > RoomFilterAll ? allTables.Where(o => o.RestaurantAreaUId == CurrentAreaUid).ToList() : allTables.ToList();
        }

        /// <summary>
        /// Pages of 200 are requested until the collected count reaches the service-reported total;
        /// a total of 450 means pages 1, 2 and 3. A null page stops the loop and leaves the
        /// service's message in msg, while a successful page clears it. The result is then filtered
        /// client-side.
        /// </summary>
        private List<AppointmentModel> QueryAppointments(out string msg)
        {
            msg = string.Empty;
            var result = new List<AppointmentModel>();
            var totalCount = 0;
            var service = ObjectsContainer.GetObject<PeltaLin.Domain.Services.IAppointmentServices>(false);
            var currentPage = 1;
            do
            {
                var request = new PeltaLin.Domain.Objects.QueryAppointmentRequestModel();
                request.currentPage = currentPage++;
                request.pageSize = 200;
                request.condition = BuildQueryCondition();
                var list = service.QueryAppointmentByPage(request, ref totalCount, ref msg);
                if (list == null)
                    break;
                msg = string.Empty;
                result.AddRange(list);
            }
            while (result.Count < totalCount);
            return result.Where(IsMatchAppointment).ToList();
        }

        /// <summary>
        /// The upper bound is midnight after EndDate, so bookings on the last visible day are
        /// included.
        /// </summary>
        private AppointmentModel BuildQueryCondition()
        {
            var condition = new AppointmentModel();
            condition.beginDateTime = StartDate.Date;
            condition.endDateTime = EndDate.Date.AddDays(1);
            condition.appointmentType = PetFosterageAppointmentType;
            condition.orderByType = 0;
            if (CurrentAreaUid > 0)
                condition.areaNumber = CurrentAreaUid.ToString();
            return condition;
        }

        /// <summary>
        /// Repeats the type, date and area checks on the client. It then matches the trimmed search
        /// key against the customer name or phone, ignoring case.
        /// </summary>
        private bool IsMatchAppointment(AppointmentModel appointment)
        {
            if (appointment == null || appointment.appointmentType != PetFosterageAppointmentType)
                return false;
            if (!IsOverlap(appointment, StartDate.Date, EndDate.Date.AddDays(1)))
                return false;
            if (CurrentAreaUid > 0 && appointment.areaNumber != CurrentAreaUid.ToString())
                return false;
            if (string.IsNullOrWhiteSpace(searchKey))
                return true;
            var key = searchKey.Trim();
            return Contains(appointment.customerName, key) || Contains(appointment.customerTel, key);
        }

        /// <summary>
        /// Each header count includes every booking overlapping that day, assigned to a room or
        /// not.
        /// </summary>
        private void BuildDateColumns()
        {
            var columns = new ObservableCollection<PetFosterageDateColumnViewModel>();
            for (var index = 0; index < DayCount; index++)
            {
                var date = StartDate.AddDays(index);
                columns.Add(new PetFosterageDateColumnViewModel(date, GetAppointmentsForDate(date).Count));
            }
            DateColumns = columns;
        }

        /// <summary>
        /// Empty is derived as current room count minus distinct occupied rooms: 10 rooms with
        /// bookings on 3 distinct rooms that day gives 7 empty and 3 occupied.
        /// </summary>
        private void BuildSummaryRows()
        {
            var rows = new ObservableCollection<PetFosterageSummaryRowViewModel>();
            rows.Add(CreateSummaryRow(LocalizeExtensions.Localize("未排房"), "DodgerBlue", date => GetUnassignedAppointments(date).Count));
            rows.Add(CreateSummaryRow(LocalizeExtensions.Localize("空房"), "ForestGreen", date => currentTables.Count - GetOccupiedTableCount(date)));
            rows.Add(CreateSummaryRow(LocalizeExtensions.Localize("在住"), "Orange", date => GetOccupiedTableCount(date)));
            SummaryRows = rows;
        }

        /// <summary>
        /// countGetter runs once per visible day, and each call rescans Appointments for that date.
        /// </summary>
        private PetFosterageSummaryRowViewModel CreateSummaryRow(string title, string color, Func<DateTime, int> countGetter)
        {
            var row = new PetFosterageSummaryRowViewModel();
            row.Title = title;
            row.Color = color;
            row.Counts = new ObservableCollection<PetFosterageSummaryCellViewModel>();
            for (var index = 0; index < DayCount; index++)
            {
                var date = StartDate.AddDays(index);
                row.Counts.Add(new PetFosterageSummaryCellViewModel(countGetter(date), color));
            }
            return row;
        }

        /// <summary>
        /// Area order follows allAreas' index. A table whose area is not in allAreas gets the next
        /// order number after the known ones. Rows keep currentTables order inside each area
        /// through RoomOrder.
        /// </summary>
        private void BuildRoomRows()
        {
            var rows = new List<PetFosterageRoomRowViewModel>();
            var areaMap = allAreas.ToDictionary(o => o.UId, o => o);
            var tableCountMap = currentTables.GroupBy(o => o.RestaurantAreaUId).ToDictionary(o => o.Key, o => o.Count());
            var areaOrderMap = new Dictionary<long, int>();
            for (var index = 0; index < allAreas.Count; index++)
            {
                if (!areaOrderMap.ContainsKey(allAreas[index].UId))
                    areaOrderMap[allAreas[index].UId] = index;
            }
            foreach (var table in currentTables)
            {
                RestaurantArea area;
                areaMap.TryGetValue(table.RestaurantAreaUId, out area);
                if (!areaOrderMap.ContainsKey(table.RestaurantAreaUId))
                    areaOrderMap[table.RestaurantAreaUId] = areaOrderMap.Count;
                // The per-area room count comes from currentTables, so it reflects the selected
                // area's rooms, not the filtered rows.
                var totalRoomCount = tableCountMap.ContainsKey(table.RestaurantAreaUId) ? tableCountMap[table.RestaurantAreaUId] : 1;
                var row = new PetFosterageRoomRowViewModel();
                row.AreaName = area == null ? string.Empty : area.Name;
                row.AreaGroupKey = table.RestaurantAreaUId.ToString();
                row.AreaGroupOrder = areaOrderMap[table.RestaurantAreaUId];
                // Taken before the add, so RoomOrder numbers only the rows that survive the
                // filter.
                row.RoomOrder = rows.Count;
                row.RoomName = table.Name;
                row.RoomUid = table.UId;
                row.AreaUid = table.RestaurantAreaUId;
                row.TotalRoomText = string.Format(LocalizeExtensions.Localize("总房量 {0} 间"), totalRoomCount);
                row.Cells = new ObservableCollection<PetFosterageRoomCellViewModel>();
                for (var index = 0; index < DayCount; index++)
                {
                    var date = StartDate.AddDays(index);
                    // Only the first overlapping booking for that room and day is shown in a cell.
                    var appointment = GetAppointmentsForTableDate(table.UId, date).FirstOrDefault();
                    row.Cells.Add(new PetFosterageRoomCellViewModel(openAppointment, table, date, appointment));
                }
                // The filter is applied after the cells are built: Reserved keeps rooms with at
                // least one booked day in range, and Empty keeps rooms with none.
                var hasOccupied = row.Cells.Any(o => o.HasAppointment);
                if (roomFilterMode == RoomFilterReserved && !hasOccupied)
                    continue;
                if (roomFilterMode == RoomFilterEmpty && hasOccupied)
                    continue;
                rows.Add(row);
            }
            RoomRows = new ObservableCollection<PetFosterageRoomRowViewModel>(rows.OrderBy(o => o.AreaGroupOrder).ThenBy(o => o.RoomOrder));
        }

        /// <summary>
        /// Each day is the half-open window from its midnight to the next.
        /// </summary>
        private List<AppointmentModel> GetAppointmentsForDate(DateTime date)
        {
            return Appointments.Where(o => IsOverlap(o, date.Date, date.Date.AddDays(1))).ToList();
        }

        /// <summary>
        /// A markNumber that fails to parse or is zero or negative counts as not yet assigned to a
        /// room.
        /// </summary>
        private List<AppointmentModel> GetUnassignedAppointments(DateTime date)
        {
            return GetAppointmentsForDate(date).Where(o => ParseLong(o.markNumber) <= 0).ToList();
        }

        private int GetOccupiedTableCount(DateTime date)
        {
            return GetAppointmentsForDate(date)
                .Select(o => ParseLong(o.markNumber))
                .Where(o => o > 0)
                .Distinct()
                .Count();
        }

        /// <summary>
        /// Matches by exact string equality against the uid's decimal text rather than by parsing.
        /// </summary>
        private List<AppointmentModel> GetAppointmentsForTableDate(long tableUid, DateTime date)
        {
            return GetAppointmentsForDate(date)
                .Where(o => o.markNumber == tableUid.ToString())
                .ToList();
        }

        /// <summary>
        /// Half-open overlap test. A missing begin is treated as the far past and a missing end as
        /// the far future. A stay from Jan 3 14:00 to Jan 5 00:00 covers Jan 3 and Jan 4 but not
        /// Jan 5.
        /// </summary>
        private static bool IsOverlap(AppointmentModel appointment, DateTime beginTime, DateTime endTime)
        {
            var appointmentBeginTime = appointment.beginDateTime ?? DateTime.MinValue;
            var appointmentEndTime = appointment.endDateTime ?? DateTime.MaxValue;
            return appointmentBeginTime < endTime && appointmentEndTime > beginTime;
        }

        /// <summary>
        /// Null or empty source text never matches.
        /// </summary>
        private static bool Contains(string source, string key)
        {
            return !string.IsNullOrEmpty(source) && source.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Unparseable input yields 0, which the callers treat as unassigned.
        /// </summary>
        private static long ParseLong(string value)
        {
            long result;
            return long.TryParse(value, out result) ? result : 0;
        }

        /// <summary>
        /// Resolves through the instance container; any exception or null result falls back to
        /// constructing the concrete repository directly.
        /// </summary>
        private IRestaurantAreaRepsoitory CreateAreaRepository()
        {
            try
            {
                var repository = InstanceFactory.Current.GetInstance<IRestaurantAreaRepsoitory>();
                if (repository != null)
                    return repository;
            }
            catch
            {
            }
            return new PeltaLin.Domain.Repositories.Implementations.RestaurantAreaRepsoitory();
        }

        private IRestaurantTableRepository CreateTableRepository()
        {
            try
            {
                var repository = InstanceFactory.Current.GetInstance<IRestaurantTableRepository>();
                if (repository != null)
                    return repository;
            }
            catch
            {
            }
            return new PeltaLin.Domain.Repositories.Implementations.RestaurantTableRepository();
        }
    }

    /// <summary>
    /// The count is fixed at construction, while IsToday compares against the clock on every read.
    /// </summary>
    public class PetFosterageDateColumnViewModel
    {
        public PetFosterageDateColumnViewModel(DateTime date, int count)
        {
            Date = date;
            Count = count;
        }

        public DateTime Date { get; set; }

        public int Count { get; set; }

        public bool IsToday { get { return Date.Date == DateTime.Now.Date; } }

        public string WeekText { get { return Date.ToString("ddd") + (IsToday ? " " + LocalizeExtensions.Localize("今天") : string.Empty); } }

        public string DateText { get { return Date.ToString("M月d日"); } }
    }

    /// <summary>
    /// Describes one area tile. The first constructor shows used/total counts; the second takes
    /// preset count text. Selecting a tile calls back into the owner with that tile's AreaUid.
    /// </summary>
    public class PetFosterageRealtimeAreaViewModel
    {
        private readonly PetFosterageRealtimeViewModel owner;
        private readonly string countText;

        public PetFosterageRealtimeAreaViewModel(PetFosterageRealtimeViewModel owner, RestaurantArea area, int usedCount, int totalCount, bool isSelected)
        {
            this.owner = owner;
            AreaUid = area.UId;
            AreaName = area.Name;
            UsedCount = usedCount;
            TotalCount = totalCount;
            IsSelected = isSelected;
            SelectCommand = new ActionCommand(obj => this.owner.SelectArea(AreaUid));
        }

        public PetFosterageRealtimeAreaViewModel(PetFosterageRealtimeViewModel owner, long areaUid, string areaName, string countText, bool isSelected)
        {
            this.owner = owner;
            AreaUid = areaUid;
            AreaName = areaName;
            this.countText = countText;
            IsSelected = isSelected;
            SelectCommand = new ActionCommand(obj => this.owner.SelectArea(AreaUid));
        }

        public long AreaUid { get; set; }

        public string AreaName { get; set; }

        public int UsedCount { get; set; }

        public int TotalCount { get; set; }

        public bool IsSelected { get; set; }

        /// <summary>
        /// Preset text wins when given; otherwise the text is built as used/total, such as 3/10.
        /// </summary>
        public string CountText { get { return string.IsNullOrEmpty(countText) ? UsedCount + "/" + TotalCount : countText; } }

        public IViewCommand SelectCommand { get; private set; }
    }
}
