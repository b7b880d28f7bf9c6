/*
 * Drives a live board of pet fosterage rooms. Areas and their rooms (tables) are loaded once from
 * local repositories. Open appointments come from the PeltaLin HTTP API, or from the paged
 * appointment service during a search, and are rebuilt into the area and room row collections the
 * view binds to. Refresh reloads everything synchronously, while SelectArea shows the new area's
 * rooms at once and fills them from a thread-pool query that is applied on the UI dispatcher only
 * if selectAreaVersion and currentAreaUid still match. An operate state decides what a room click
 * does: open its appointment, move one appointment to an empty room, or pick appointments of one
 * customer to merge into a single cashier ticket.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using PeltaLin.Core;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Repositories;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;
using PeltaLin.Infrastructure.Data;
using PeltaLin.Infrastructure.Data.Log;
using PeltaLin.Infrastructure.Net.Http.Linq;
using PeltaLin.Infrastructure.Net.Http.Platform;
using PeltaLin.PetFosterageModule.Printing;
using PeltaLin.UIKit.Controls;
using PosTouch;
using PosTouch.DAL;

namespace PeltaLin.PetFosterageModule.ViewModels
{
    public class PetFosterageRealtimeViewModel : Bindable
    {
        /// <summary>
        /// Appointment type value used to keep only fosterage appointments, both in the search
        /// condition and in every local filter below.
        /// </summary>
        private const long PetFosterageAppointmentType = 1L;
        /// <summary>
        /// Area type passed to both repositories so only areas of this type and their rooms are
        /// loaded.
        /// </summary>
        private const int PetFosterageAreaType = 1;
        /// <summary>
        /// Table state filter values sent to the API; the unopened value also matches appointments
        /// whose tableState is null (see IsMatchTableState).
        /// </summary>
        private const int UnopenedTableState = 0;
        private const int OpenedTableState = 10;
        /// <summary>
        /// Uid of the search-result pseudo area; it is compared explicitly before the rule in
        /// LoadRooms that treats uids of 0 or below as no area selected.
        /// </summary>
        private const long SearchResultAreaUid = -1L;

        /// <summary>
        /// Owner callback that opens an appointment for a room on a given day; SelectRoom and
        /// OpenAppointment call it without a null check, so it must be supplied.
        /// </summary>
        private readonly Action<RestaurantTable, AppointmentModel, DateTime> openAppointment;
        /// <summary>
        /// Optional owner callback raised when the table state filter changes, so the owner can run
        /// Refresh.
        /// </summary>
        private readonly Action requestRefresh;
        /// <summary>
        /// allAreas and allTables are cached after the first load; currentTables is the subset
        /// shown for the current area or search.
        /// </summary>
        private List<RestaurantArea> allAreas = new List<RestaurantArea>();
        private List<RestaurantTable> allTables = new List<RestaurantTable>();
        private List<RestaurantTable> currentTables = new List<RestaurantTable>();
        /// <summary>
        /// Open appointment count per area uid from the count API; areas missing from it show 0.
        /// </summary>
        private Dictionary<long, int> areaAppointmentCount = new Dictionary<long, int>();
        /// <summary>
        /// Appointments picked in merge mode; every entry shares the customerUid of the first pick.
        /// </summary>
        private List<AppointmentModel> mergeAppointments = new List<AppointmentModel>();
        /// <summary>
        /// Set after the first repository load, after which areas and rooms are never reloaded by
        /// this instance.
        /// </summary>
        private bool hasLoadedRooms;
        private long currentAreaUid;
        private int searchResultCount;
        /// <summary>
        /// Incremented by Refresh and SelectArea; an async area query keeps the value it started
        /// with and applies its result only while that value is still current, so responses from
        /// earlier clicks are dropped.
        /// </summary>
        private int selectAreaVersion;
        /// <summary>
        /// Source appointment in change mode; null until a used room is clicked.
        /// </summary>
        private AppointmentModel changingAppointment;
        private PetFosterageOperateState operateState;
        private PetFosterageRealtimeTableStateOption currentTableStateOption;
        private ObservableCollection<PetFosterageRealtimeAreaViewModel> areaRows;
        private ObservableCollection<PetFosterageRealtimeRoomViewModel> roomRows;

        public PetFosterageRealtimeViewModel(Action<RestaurantTable, AppointmentModel, DateTime> openAppointment, Action requestRefresh)
        {
            this.openAppointment = openAppointment;
            this.requestRefresh = requestRefresh;
            // Filter options for the room list; the first option carries a null state, meaning no
            // filter.
            TableStateOptions = new List<PetFosterageRealtimeTableStateOption>
            {
                new PetFosterageRealtimeTableStateOption(LocalizeExtensions.Localize("全部"), null),
                new PetFosterageRealtimeTableStateOption(LocalizeExtensions.Localize("未开台"), UnopenedTableState),
                new PetFosterageRealtimeTableStateOption(LocalizeExtensions.Localize("入住"), OpenedTableState)
            };
            // Starts on the first option, so no table state filter is sent until the user picks
            // one.
            currentTableStateOption = TableStateOptions.FirstOrDefault();
            Appointments = new List<AppointmentModel>();
            // The commands ignore their parameter; each switches or applies an operate state.
            ChangeCommand = new ActionCommand(_ => ToggleChangeMode());
            MergeCommand = new ActionCommand(_ => ToggleMergeMode());
            MergeConfirmCommand = new ActionCommand(_ => ConfirmMerge());
            MergeCancelCommand = new ActionCommand(_ => CancelMerge());
            EditPetFosterageAgreementCommand = new ActionCommand(_ => EditPetFosterageAgreement());
        }

        public IViewCommand ChangeCommand { get; private set; }
        public IViewCommand MergeCommand { get; private set; }
        public IViewCommand MergeConfirmCommand { get; private set; }
        public IViewCommand MergeCancelCommand { get; private set; }
        public IViewCommand EditPetFosterageAgreementCommand { get; private set; }
        public List<PetFosterageRealtimeTableStateOption> TableStateOptions { get; private set; }
        public PetFosterageRealtimeTableStateOption CurrentTableStateOption
        {
            get { return currentTableStateOption; }
            set
            {
                // Ignores null and a repeat of the same instance, so the refresh callback only
                // fires on a real change.
                if (value == null || ReferenceEquals(currentTableStateOption, value)) { return; }
                currentTableStateOption = value;
                RaiseNotifyPropertyChanged("CurrentTableStateOption");
                if (requestRefresh != null) { requestRefresh(); }
            }
        }
        /// <summary>
        /// Sent as tableState in every API request and used by IsMatchTableState; null means no
        /// filter.
        /// </summary>
        private int? CurrentTableState
        {
            get { return currentTableStateOption == null ? null : currentTableStateOption.TableState; }
        }
        public bool IsChangingTable { get { return operateState == PetFosterageOperateState.Change; } }
        public bool IsMergeTable { get { return operateState == PetFosterageOperateState.Merge; } }
        public bool IsEditAgreementSelected { get { return false; } }
        /// <summary>
        /// Computed on every read; listeners learn of changes through the SelectedOperatePetNames
        /// notifications raised below.
        /// </summary>
        public string SelectedOperatePetNames { get { return BuildSelectedOperatePetNames(); } }
        /// <summary>
        /// Plain property without change notification; a new key takes effect only at the next
        /// Refresh or SelectArea.
        /// </summary>
        public string SearchKey { get; set; }
        public List<AppointmentModel> Appointments { get; private set; }
        private bool HasSearchKey { get { return !string.IsNullOrWhiteSpace(SearchKey); } }

        public ObservableCollection<PetFosterageRealtimeAreaViewModel> AreaRows
        {
            get { return areaRows; }
            set { areaRows = value; RaiseNotifyPropertyChanged("AreaRows"); }
        }

        public ObservableCollection<PetFosterageRealtimeRoomViewModel> RoomRows
        {
            get { return roomRows; }
            set { roomRows = value; RaiseNotifyPropertyChanged("RoomRows"); }
        }

        /// <summary>
        /// Full synchronous reload. Returns false with msg set when the appointment query failed;
        /// the rows are still rebuilt from whatever was fetched.
        /// </summary>
        public bool Refresh(out string msg)
        {
            msg = string.Empty;
            // Invalidates any SelectArea query still running so it cannot overwrite this result.
            Interlocked.Increment(ref selectAreaVersion);
            // A non-blank key always switches to the search pseudo area; clearing the key while on
            // it resets the area to 0 so LoadRooms picks the first real area.
            if (HasSearchKey)
            {
                currentAreaUid = SearchResultAreaUid;
            }
            else if (currentAreaUid == SearchResultAreaUid)
            {
                currentAreaUid = 0;
            }
            // First LoadRooms resolves currentAreaUid (0 becomes the first area's uid) so the
            // query below targets one area instead of all of them.
            LoadRooms();
            Appointments = QueryRealtimeAppointments(out msg);
            if (currentAreaUid == SearchResultAreaUid)
            {
                // searchResultCount feeds the count text of the search row built in BuildRows.
                searchResultCount = Appointments.Count;
            }
            else if (!HasSearchKey)
            {
                searchResultCount = 0;
            }
            // Second LoadRooms is needed in search mode, where the shown rooms are derived from
            // the Appointments just loaded.
            LoadRooms();
            BuildRows();
            return string.IsNullOrEmpty(msg);
        }

        /// <summary>
        /// Finds the room of an appointment by parsing markNumber as a table uid; an unparsable
        /// value becomes 0 and matches no room. The shown rooms are searched first, then all rooms.
        /// </summary>
        internal RestaurantTable GetTableByAppointment(AppointmentModel appointment)
        {
            if (appointment == null) { return null; }
            long tableUid = ParseLong(appointment.markNumber);
            return currentTables.FirstOrDefault(o => o.UId == tableUid)
                ?? allTables.FirstOrDefault(o => o.UId == tableUid);
        }

        /// <summary>
        /// Rooms for search mode: distinct positive table uids taken from Appointments in
        /// first-seen order, keeping only uids found among the loaded rooms.
        /// </summary>
        private List<RestaurantTable> GetSearchResultTables()
        {
            var result = new List<RestaurantTable>();
            if (Appointments == null || Appointments.Count == 0) { return result; }

            var tableDic = allTables.ToDictionary(o => o.UId, o => o);
            foreach (var tableUid in Appointments
                .Select(o => ParseLong(o.markNumber))
                .Where(o => o > 0)
                .Distinct())
            {
                RestaurantTable table;
                if (tableDic.TryGetValue(tableUid, out table))
                {
                    result.Add(table);
                }
            }
            return result;
        }

        /// <summary>
        /// Loads areas and rooms on the first call only, then chooses currentTables for the current
        /// area or search.
        /// </summary>
        private void LoadRooms()
        {
            if (!hasLoadedRooms)
            {
                var areaRepository = CreateAreaRepository();
                var tableRepository = CreateTableRepository();
                allAreas = areaRepository.GetRangesBySortNo(PetFosterageAreaType).ToList();
                long[] areaUids = allAreas.Select(o => o.UId).ToArray();
                // Rooms are queried only when at least one area exists; otherwise the room list
                // stays empty.
                allTables = areaUids.Any()
                    ? tableRepository.GetRangesByAreaSort(PetFosterageAreaType, areaUids).ToList()
                    : new List<RestaurantTable>();
                hasLoadedRooms = true;
            }

            // In search mode the rooms come from the search hits rather than from an area, and the
            // area uid is left at -1.
            if (HasSearchKey && currentAreaUid == SearchResultAreaUid)
            {
                currentTables = GetSearchResultTables();
                return;
            }

            // No area selected, or the search pseudo area without a key: falls back to the first
            // area in sort order. With no areas at all the uid is unchanged and the branch below
            // yields all rooms, which is then an empty list.
            if (currentAreaUid <= 0 || currentAreaUid == SearchResultAreaUid)
            {
                if (allAreas.Any())
                {
                    currentAreaUid = allAreas.First().UId;
                }
            }
            // Example: areas 11 and 12 with currentAreaUid 0; the uid becomes 11 and only rooms
            // whose RestaurantAreaUId is 11 are shown.
            currentTables = currentAreaUid > 0
                ? allTables.Where(o => o.RestaurantAreaUId == currentAreaUid).ToList()
                : allTables.ToList();
        }

        /// <summary>
        /// Fetches appointments for the current view and filters them by type, area and table
        /// state. Any failure is logged and turned into msg, and the list keeps what was fetched
        /// before the failure, e.g. area 1's results if area 2's request threw.
        /// </summary>
        private List<AppointmentModel> QueryRealtimeAppointments(out string msg)
        {
            msg = string.Empty;
            var result = new List<AppointmentModel>();
            try
            {
                // Area counts are fetched first on every refresh; if this call throws, the room
                // query is skipped and the previous counts stay in place.
                areaAppointmentCount = QueryAreaAppointmentCount();
                if (currentAreaUid == SearchResultAreaUid)
                {
                    result.AddRange(QuerySearchAppointmentsByCalendarApi());
                }
                else
                {
                    // currentAreaUid is normally positive after LoadRooms; if it is not, every
                    // area is queried in turn, one request each.
                    var areas = currentAreaUid > 0
                        ? allAreas.Where(o => o.UId == currentAreaUid)
                        : allAreas;
                    foreach (var area in areas)
                    {
                        result.AddRange(QueryUnCompleteAppointmentByArea(area.UId.ToString()));
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.GetLogger().ErrorAsync(LocalizeExtensions.Localize("获取实时寄养房态失败：") + ex.ToString());
                msg = BuildApiErrorMessage(LocalizeExtensions.Localize("获取实时寄养房态失败，请稍后重试！"), ex);
            }

            // Filtering happens after the try block so partial results are checked as well.
            return result.Where(IsMatchRealtimeAppointment).ToList();
        }

        /// <summary>
        /// Maps areaNumber strings from the count endpoint to numeric area uids, dropping entries
        /// that do not parse to a positive number. A failed call or missing data throws
        /// InvalidOperationException carrying the API message, which QueryRealtimeAppointments
        /// catches.
        /// </summary>
        private Dictionary<long, int> QueryAreaAppointmentCount()
        {
            var result = new Dictionary<long, int>();
            var request = new CountUnCompleteAppointmentByAreaNumberReqeust(SecurityContext.Account)
            {
                password = null,
                tableState = CurrentTableState
            };
            // POSTs the request as JSON with a 30 second timeout and parses the typed API result.
            var apiResult = PeltaLinHttp.UsePeltaLinApi()
                .SetApiPath("peltalin-api2/pos/v1/appointment/countUnCompleteAppointmentByAreaNumber")
                .HttpPost()
                .SetTimeout(30000)
                .SetJsonContent(request)
                .GetHttpPeltaLinApiResult<PeltaLinApiResult<List<AppointmentByAareaNumberCount>>>();

            if (apiResult.Status == PeltaLinApiResponseStatus.Success && apiResult.Data != null)
            {
                foreach (var item in apiResult.Data)
                {
                    long areaUid = ParseLong(item.areaNumber);
                    if (areaUid > 0)
                    {
                        // A repeated area number overwrites the earlier count.
                        result[areaUid] = item.count;
                    }
                }
                return result;
            }
            throw new InvalidOperationException(BuildApiResultError(LocalizeExtensions.Localize("获取寄养区域统计失败"), apiResult));
        }

        /// <summary>
        /// Fetches the open appointments of one area, passed as its uid in string form; fails the
        /// same way as the count query.
        /// </summary>
        private List<AppointmentModel> QueryUnCompleteAppointmentByArea(string areaUid)
        {
            var request = new QueryUnCompleteAppointmentByAreaNumber(SecurityContext.Account)
            {
                areaNumber = areaUid,
                password = null,
                tableState = CurrentTableState
            };
            var apiResult = PeltaLinHttp.UsePeltaLinApi()
                .SetApiPath("peltalin-api2/pos/v1/appointment/queryUnCompleteAppointmentByAreaNumber")
                .HttpPost()
                .SetTimeout(30000)
                .SetJsonContent(request)
                .GetHttpPeltaLinApiResult<PeltaLinApiResult<List<AppointmentModel>>>();

            if (apiResult.Status == PeltaLinApiResponseStatus.Success && apiResult.Data != null)
            {
                return apiResult.Data;
            }
            throw new InvalidOperationException(BuildApiResultError(LocalizeExtensions.Localize("获取寄养房间明细失败"), apiResult));
        }

        private List<AppointmentModel> QuerySearchAppointmentsByCalendarApi()
        {
            return QuerySearchAppointmentsByCalendarApi(SearchKey);
        }

        /// <summary>
        /// Pages through the appointment service 200 at a time until a page comes back null or the
        /// collected count reaches the total the service reports, then filters locally. For example
        /// a total of 450 takes pages 1 to 3 returning 200, 200 and 50.
        /// </summary>
        private List<AppointmentModel> QuerySearchAppointmentsByCalendarApi(string searchKey)
        {
            var appointments = new List<AppointmentModel>();
            int totalCount = 0;
            var service = ObjectsContainer.GetObject<IAppointmentServices>();
            int currentPage = 1;
            string errorMessage = null;

            while (true)
            {
                // currentPage++ sends the current page number and advances it for the next pass.
                var request = new QueryAppointmentRequestModel
                {
                    currentPage = currentPage++,
                    pageSize = 200,
                    condition = BuildSearchQueryCondition(searchKey)
                };
                // The service sets totalCount and errorMessage through ref; errorMessage is not
                // read here.
                var list = service.QueryAppointmentByPage(request, ref totalCount, ref errorMessage);
                if (list == null) { break; }
                appointments.AddRange(list);
                if (appointments.Count >= totalCount) { break; }
            }

            // Local filter keeps fosterage appointments with a matching table state, drops status
            // -1, then applies the key match.
            return appointments.Where(o => IsMatchSearchAppointment(o, searchKey)).ToList();
        }

        /// <summary>
        /// Search window runs from one year before to one year after today; munalInputStr carries
        /// the trimmed key to the service.
        /// </summary>
        private AppointmentModel BuildSearchQueryCondition(string searchKey)
        {
            var condition = new AppointmentModel();
            condition.beginDateTime = DateTime.Now.Date.AddYears(-1);
            condition.endDateTime = DateTime.Now.Date.AddYears(1);
            condition.appointmentType = PetFosterageAppointmentType;
            condition.orderByType = 0;
            condition.munalInputStr = searchKey == null ? string.Empty : searchKey.Trim();
            condition.tableState = CurrentTableState;
            return condition;
        }

        /// <summary>
        /// Key match is a case-insensitive substring test on customer name, phone or pet name; an
        /// empty key after trimming accepts anything that passed the first checks.
        /// </summary>
        private bool IsMatchSearchAppointment(AppointmentModel appointment, string searchKey)
        {
            if (appointment == null
                || appointment.appointmentType != PetFosterageAppointmentType
                || appointment.status == -1
                || !IsMatchTableState(appointment))
            {
                return false;
            }

            var key = searchKey == null ? string.Empty : searchKey.Trim();
            if (string.IsNullOrEmpty(key))
            {
                return true;
            }
            return Contains(appointment.customerName, key)
                || Contains(appointment.customerTel, key)
                || Contains(appointment.serviceObjectName, key);
        }

        /// <summary>
        /// In search mode only the table state is checked, because hits may come from any area;
        /// otherwise type, current area and state are checked with no key.
        /// </summary>
        private bool IsMatchRealtimeAppointment(AppointmentModel appointment)
        {
            if (currentAreaUid == SearchResultAreaUid)
            {
                return IsMatchTableState(appointment);
            }
            return IsMatchRealtimeAppointment(appointment, currentAreaUid, string.Empty);
        }

        /// <summary>
        /// An areaUid of 0 or below skips the area check. The area test compares strings, so an
        /// areaNumber of "011" does not match area 11.
        /// </summary>
        private bool IsMatchRealtimeAppointment(AppointmentModel appointment, long areaUid, string searchKey)
        {
            if (appointment == null || appointment.appointmentType != PetFosterageAppointmentType)
            {
                return false;
            }
            if (areaUid > 0 && appointment.areaNumber != areaUid.ToString())
            {
                return false;
            }
            if (!IsMatchTableState(appointment))
            {
                return false;
            }
            if (string.IsNullOrWhiteSpace(searchKey))
            {
                return true;
            }

            var key = searchKey.Trim();
            return Contains(appointment.customerName, key)
                || Contains(appointment.customerTel, key)
                || Contains(appointment.serviceObjectName, key);
        }

        /// <summary>
        /// With no filter every appointment passes. The unopened filter also accepts a null
        /// tableState, and any other filter needs an exact match: filter 0 accepts null and 0,
        /// filter 10 accepts only 10.
        /// </summary>
        private bool IsMatchTableState(AppointmentModel appointment)
        {
            if (!CurrentTableState.HasValue)
            {
                return true;
            }
            if (appointment == null)
            {
                return false;
            }
            if (CurrentTableState.Value == UnopenedTableState)
            {
                return !appointment.tableState.HasValue || appointment.tableState.Value == UnopenedTableState;
            }
            return appointment.tableState.HasValue && appointment.tableState.Value == CurrentTableState.Value;
        }

        /// <summary>
        /// Rebuilds both bound collections from scratch; new ObservableCollection instances go
        /// through the setters so the view is notified.
        /// </summary>
        private void BuildRows()
        {
            // Room count per area uses all loaded rooms, not only the rooms shown now.
            var areaTableCount = allTables.GroupBy(o => o.RestaurantAreaUId).ToDictionary(o => o.Key, o => o.Count());
            var areaRows = new List<PetFosterageRealtimeAreaViewModel>();
            // The search row comes first and exists only while a key is set; its count text is
            // searchResultCount followed by a localized unit.
            if (HasSearchKey)
            {
                areaRows.Add(new PetFosterageRealtimeAreaViewModel(this, SearchResultAreaUid, LocalizeExtensions.Localize("搜索结果"), searchResultCount + LocalizeExtensions.Localize("条"), currentAreaUid == SearchResultAreaUid));
            }
            areaRows.AddRange(allAreas.Select(o => new PetFosterageRealtimeAreaViewModel(this, o,
                GetDictionaryValue(areaAppointmentCount, o.UId),
                GetDictionaryValue(areaTableCount, o.UId),
                currentAreaUid == o.UId)));
            AreaRows = new ObservableCollection<PetFosterageRealtimeAreaViewModel>(areaRows);

            // When several appointments point to the same room, the one with the earliest
            // beginDateTime is shown; a null begin time sorts last as DateTime.MaxValue.
            var appointmentByTableUid = Appointments.Where(o => ParseLong(o.markNumber) > 0)
                .GroupBy(o => ParseLong(o.markNumber))
                .ToDictionary(o => o.Key, o => o.OrderBy(a => a.beginDateTime ?? DateTime.MaxValue).First());
            var roomRows = new List<PetFosterageRealtimeRoomViewModel>();
            foreach (var table in currentTables)
            {
                AppointmentModel appointment;
                // Rooms without an appointment get null, which ChangeRoom and ToggleMergeRoom
                // treat as an unused room.
                appointmentByTableUid.TryGetValue(table.UId, out appointment);
                roomRows.Add(new PetFosterageRealtimeRoomViewModel(this, table, appointment, IsOperateRoom(table, appointment)));
            }
            RoomRows = new ObservableCollection<PetFosterageRealtimeRoomViewModel>(roomRows);
        }

        /// <summary>
        /// Highlights the source room in change mode, matched by markNumber against the room uid,
        /// and each picked appointment's room in merge mode, matched by appointment uid.
        /// </summary>
        private bool IsOperateRoom(RestaurantTable table, AppointmentModel appointment)
        {
            if (table == null)
            {
                return false;
            }
            if (IsChangingTable && changingAppointment != null)
            {
                if (changingAppointment.markNumber == table.UId.ToString())
                {
                    return true;
                }
            }
            return IsMergeTable && appointment != null && mergeAppointments.Any(o => o.uid == appointment.uid);
        }

        /// <summary>
        /// Called from area rows. Ignores the area already selected and the search row while no key
        /// is set. The room list switches at once with no appointments, then the async query fills
        /// it.
        /// </summary>
        internal void SelectArea(long areaUid)
        {
            if (currentAreaUid == areaUid)
            {
                return;
            }
            if (areaUid == SearchResultAreaUid && !HasSearchKey)
            {
                return;
            }

            currentAreaUid = areaUid;
            // The captured version ties the async result to this click; any later click or Refresh
            // increments it and that result is discarded.
            int version = Interlocked.Increment(ref selectAreaVersion);
            LoadRooms();
            // Clears appointments so the new area never shows the previous area's bookings while
            // its own are loading.
            Appointments = new List<AppointmentModel>();
            BuildRows();
            QuerySelectedAreaAsync(areaUid, SearchKey, version);
        }

        /// <summary>
        /// Runs the query on the thread pool so the UI is not blocked; searchKey is passed in, so
        /// later edits to SearchKey do not affect this query. Area counts are not re-fetched on
        /// this path.
        /// </summary>
        private void QuerySelectedAreaAsync(long areaUid, string searchKey, int version)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                string msg = string.Empty;
                var appointments = new List<AppointmentModel>();
                try
                {
                    appointments = areaUid == SearchResultAreaUid
                        ? QuerySearchAppointmentsByCalendarApi(searchKey)
                        : QueryUnCompleteAppointmentByArea(areaUid.ToString()).Where(o => IsMatchRealtimeAppointment(o, areaUid, string.Empty)).ToList();
                }
                catch (Exception ex)
                {
                    LoggerFactory.GetLogger().ErrorAsync(LocalizeExtensions.Localize("切换宠物寄养实时房态区域失败：") + ex.ToString());
                    msg = BuildApiErrorMessage(LocalizeExtensions.Localize("获取实时寄养房态失败，请稍后重试！"), ex);
                }

                RunOnUiThread(() =>
                {
                    // Drops the result when another selection or refresh has happened since the
                    // query started.
                    if (version != selectAreaVersion || currentAreaUid != areaUid)
                    {
                        return;
                    }
                    Appointments = appointments;
                    if (areaUid == SearchResultAreaUid)
                    {
                        searchResultCount = appointments.Count;
                    }
                    // LoadRooms again so search mode picks up rooms from the new hits before the
                    // rows are rebuilt.
                    LoadRooms();
                    BuildRows();
                    if (!string.IsNullOrEmpty(msg))
                    {
                        // Any error is shown after the rows are rebuilt from whatever came back.
                        ViewController.Current.ShowMessage(msg);
                    }
                });
            });
        }

        /// <summary>
        /// Appends the API message after a full-width colon when there is one; otherwise returns
        /// the default text.
        /// </summary>
        private static string BuildApiResultError(string defaultMessage, PeltaLinApiResult apiResult)
        {
            if (apiResult == null)
            {
                return defaultMessage;
            }
            string apiMessage = apiResult.GetMessage();
            if (!string.IsNullOrEmpty(apiMessage))
            {
                return defaultMessage + "：" + apiMessage;
            }
            return defaultMessage;
        }

        /// <summary>
        /// Puts the exception message on a new line under the default text.
        /// </summary>
        private static string BuildApiErrorMessage(string defaultMessage, Exception ex)
        {
            if (ex == null || string.IsNullOrEmpty(ex.Message))
            {
                return defaultMessage;
            }
            return defaultMessage + Environment.NewLine + ex.Message;
        }

        /// <summary>
        /// Without a WPF application or dispatcher the action runs on the calling thread; otherwise
        /// it is queued asynchronously on the dispatcher.
        /// </summary>
        private static void RunOnUiThread(Action action)
        {
            if (Application.Current == null || Application.Current.Dispatcher == null)
            {
                action();
                return;
            }
            Application.Current.Dispatcher.BeginInvoke(action);
        }

        /// <summary>
        /// Routes a room click by operate state: change mode, merge mode, or else opening the
        /// room's appointment for today.
        /// </summary>
        internal void SelectRoom(PetFosterageRealtimeRoomViewModel room)
        {
            if (room == null)
            {
                return;
            }
            if (IsChangingTable)
            {
                ChangeRoom(room);
                return;
            }
            if (IsMergeTable)
            {
                ToggleMergeRoom(room);
                return;
            }
            openAppointment(GetTableByRoom(room), room.Appointment, DateTime.Now.Date);
        }

        private void ToggleChangeMode()
        {
            SetOperateState(IsChangingTable ? PetFosterageOperateState.Normal : PetFosterageOperateState.Change);
        }

        private void ToggleMergeMode()
        {
            SetOperateState(IsMergeTable ? PetFosterageOperateState.Normal : PetFosterageOperateState.Merge);
        }

        /// <summary>
        /// Leaving change mode drops the source appointment and leaving merge mode clears the
        /// picks, so entering a mode always starts empty. Rows are rebuilt so the highlights follow
        /// the new state.
        /// </summary>
        private void SetOperateState(PetFosterageOperateState newState)
        {
            operateState = newState;
            if (newState != PetFosterageOperateState.Change)
            {
                changingAppointment = null;
            }
            if (newState != PetFosterageOperateState.Merge)
            {
                mergeAppointments.Clear();
            }
            RaiseOperateStateChanged();
            BuildRows();
        }

        /// <summary>
        /// Two-step move. The first click must hit a used room, which becomes the source; clicking
        /// the source again deselects it; another used room is refused; an empty room becomes the
        /// target.
        /// </summary>
        private void ChangeRoom(PetFosterageRealtimeRoomViewModel room)
        {
            if (changingAppointment == null)
            {
                if (room.Appointment == null)
                {
                    ViewController.Current.ShowMessage(LocalizeExtensions.Localize("该房间未使用，请重新选择"));
                    return;
                }
                changingAppointment = room.Appointment;
                RaiseNotifyPropertyChanged("SelectedOperatePetNames");
                BuildRows();
                return;
            }
            if (room.Appointment != null)
            {
                if (room.Appointment.markNumber == changingAppointment.markNumber)
                {
                    changingAppointment = null;
                    RaiseNotifyPropertyChanged("SelectedOperatePetNames");
                    BuildRows();
                    return;
                }
                ViewController.Current.ShowMessage(LocalizeExtensions.Localize("该房间已使用，请选择其他房间"));
                return;
            }

            // Old location is kept because the appointment is edited in place before the service
            // call and has to be restored if the save fails.
            string oldAreaUid = changingAppointment.areaNumber;
            string oldMarkNumber = changingAppointment.markNumber;
            string msg = string.Empty;
            var selectedTable = GetTableByRoom(room);
            changingAppointment.areaNumber = room.AreaUid.ToString();
            changingAppointment.markNumber = room.RoomUid.ToString();
            var appointmentServices = ObjectsContainer.GetObject<IAppointmentServices>();
            bool isSuccessful = false;
            // When a message controller exists, the save runs inside its loading window, owned by
            // the appointment window when there is one; otherwise it runs directly.
            var messageController = InstanceFactory.Current.GetInstance<IMessageController>();
            if (messageController != null && ViewController.Current != null && ViewController.Current.AppointmentWindowService != null)
            {
                messageController.SetOwner(ViewController.Current.AppointmentWindowService.CurrentWindow);
            }
            Func<bool> action = () =>
            {
                isSuccessful = appointmentServices.EditAppomient(changingAppointment, false, ref msg);
                return isSuccessful;
            };
            var loadingResult = messageController == null
                ? action()
                : messageController.LoadingWindow(LocalizeExtensions.Localize("正在提交换笼信息，请稍后..."), action);
            // Both the loading window result and the service flag must report success; otherwise
            // the old area and room are restored and msg is shown.
            if (loadingResult != true || !isSuccessful)
            {
                changingAppointment.areaNumber = oldAreaUid;
                changingAppointment.markNumber = oldMarkNumber;
                ViewController.Current.ShowMessage(msg);
                return;
            }
            // On success the board returns to normal mode and reloads on the target room's area,
            // or on the current area if the room is not found.
            SetOperateState(PetFosterageOperateState.Normal);
            RefreshAfterOperation(selectedTable == null ? currentAreaUid : selectedTable.RestaurantAreaUId);
        }

        /// <summary>
        /// Toggles an appointment in the merge selection. Empty rooms are refused, an appointment
        /// already picked is removed, and a new pick must share customerUid with the first pick.
        /// </summary>
        private void ToggleMergeRoom(PetFosterageRealtimeRoomViewModel room)
        {
            if (room.Appointment == null)
            {
                ViewController.Current.ShowMessage(LocalizeExtensions.Localize("该房间未使用，请重新选择"));
                return;
            }
            var selected = mergeAppointments.FirstOrDefault(o => o.uid == room.Appointment.uid);
            if (selected != null)
            {
                mergeAppointments.Remove(selected);
                RaiseNotifyPropertyChanged("SelectedOperatePetNames");
                BuildRows();
                return;
            }
            var first = mergeAppointments.FirstOrDefault();
            if (first != null && first.customerUid != room.Appointment.customerUid)
            {
                ViewController.Current.ShowMessage(LocalizeExtensions.Localize("所选宠物不属于同一个会员，请重新选择"));
                return;
            }
            mergeAppointments.Add(room.Appointment);
            RaiseNotifyPropertyChanged("SelectedOperatePetNames");
            BuildRows();
        }

        /// <summary>
        /// Merge checkout: needs at least one pick and the shopping cart bridge, may ask about
        /// current cart items, builds the ticket and closes the window for the cashier only when
        /// that succeeds.
        /// </summary>
        private void ConfirmMerge()
        {
            if (mergeAppointments == null || mergeAppointments.Count == 0)
            {
                ViewController.Current.ShowMessage(LocalizeExtensions.Localize("未选择并单单据，请确认！"));
                return;
            }
            var shoppingcartBridge = ObjectsContainer.GetObject<IPetAppointmentShoppingcartBridge>(true);
            if (shoppingcartBridge == null)
            {
                ViewController.Current.ShowMessage(LocalizeExtensions.Localize("宠物预约购物车桥接服务未初始化！"));
                return;
            }
            bool mergeCurrentShoppingcartItems;
            if (!ConfirmMergeCurrentShoppingcartItems(shoppingcartBridge, out mergeCurrentShoppingcartItems))
            {
                // The user declined to merge with the current cart items, so the whole merge stops
                // here.
                return;
            }
            string msg;
            if (!BuildMergeTicket(shoppingcartBridge, mergeCurrentShoppingcartItems, out msg))
            {
                ViewController.Current.ShowMessage(msg);
                return;
            }
            CloseForCashier();
        }

        /// <summary>
        /// Creates one ticket uid, records it in the status of each picked appointment, then sends
        /// a merge request with a copy of the picks to the bridge. Exceptions are logged and turned
        /// into a user message.
        /// </summary>
        private bool BuildMergeTicket(IPetAppointmentShoppingcartBridge shoppingcartBridge, bool mergeCurrentShoppingcartItems, out string msg)
        {
            msg = string.Empty;
            try
            {
                long ticketUid = UIdGenerator.CreateNew();
                foreach (var item in mergeAppointments)
                {
                    SaveAppointmentStatus(item, ticketUid);
                }
                if (shoppingcartBridge == null)
                {
                    msg = LocalizeExtensions.Localize("宠物预约购物车桥接服务未初始化！");
                    return false;
                }
                var request = new PetAppointmentShoppingcartRequest
                {
                    Appointments = mergeAppointments.ToList(),
                    AppointmentTicketUId = ticketUid,
                    Mode = PetAppointmentShoppingcartMode.Merge,
                    SettlementTime = DateTime.Now,
                    MergeCurrentShoppingcartItems = mergeCurrentShoppingcartItems
                };
                if (!shoppingcartBridge.Apply(request, out msg))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LoggerFactory.GetLogger().ErrorAsync(LocalizeExtensions.Localize("宠物寄养并单收银失败：") + ex.ToString());
                msg = LocalizeExtensions.Localize("宠物寄养并单收银失败，请稍后重试！") + Environment.NewLine + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns true to continue. With no bridge or an empty cart nothing is asked; otherwise
        /// the dialog answer sets both the flag and the result, so choosing cancel stops the merge.
        /// </summary>
        private bool ConfirmMergeCurrentShoppingcartItems(IPetAppointmentShoppingcartBridge shoppingcartBridge, out bool mergeCurrentShoppingcartItems)
        {
            mergeCurrentShoppingcartItems = false;
            if (shoppingcartBridge == null || !shoppingcartBridge.HasCurrentShoppingcartItems())
            {
                return true;
            }
            mergeCurrentShoppingcartItems = ViewController.Current.ShowMessage(
                LocalizeExtensions.Localize("当前购物车已有商品，是否一起收银？"),
                LocalizeExtensions.Localize("取消"),
                LocalizeExtensions.Localize("一起收银"));
            return mergeCurrentShoppingcartItems;
        }

        private void FillMergeCustomer(AppointmentModel appointment)
        {
            if (GlobalProperty.CURRENTCUSTOMER != null && GlobalProperty.CURRENTCUSTOMER.UId > 0)
            {
                return;
            }
            var customerService = ObjectsContainer.GetObject<ICustomerServices>();
            var customer = appointment.customerUid.HasValue ? customerService.QueryCustomerByUid(appointment.customerUid.Value, 1)?.data : null;
            GlobalProperty.CURRENTCUSTOMER = customer == null || customer.UId == 0 ? new Customer() : customer;
        }

        /// <summary>
        /// Replaces any existing status record of the appointment with one linking it to the ticket
        /// uid.
        /// </summary>
        private static void SaveAppointmentStatus(AppointmentModel appointment, long appointmentTicketUId)
        {
            var status = AppointmentStatusService.GetByAppointmentUId(appointment.uid);
            if (status != null)
            {
                AppointmentStatusService.DeleteAppointmentStatusById(status.Id);
            }
            AppointmentStatusService.AddAppointmentStatus(new AppointmentStatus
            {
                AppointmentUId = appointment.uid,
                AppointmentTicketUId = appointmentTicketUId,
                Status = 1
            });
        }

        private void AddAppointmentProductsToCurrentTicket(AppointmentModel appointment)
        {
            if (appointment.products == null)
            {
                return;
            }
            var productRepository = ObjectsContainer.GetObject<IProductRepository>();
            var guider = appointment.beReservedorUid.HasValue ? GuiderManager.GetGuiderByUId(appointment.beReservedorUid.Value) : null;
            foreach (var item in appointment.products)
            {
                var product = productRepository.GetProductByUId(item.productUid);
                if (product == null)
                {
                    continue;
                }
                var attributes = ConvertProductAttributes(item);
                decimal quantity = GetMergeProductQuantity(appointment, item.productUid);
                GlobalProperty.CURRENTTICKETITEM = ViewController.Current.SetItem(
                    product,
                    quantity,
                    attributes,
                    item.promotionComboGroupUid,
                    item.groupBatchUid);
                AddGuiderToCurrentTicketItem(guider);
            }
        }

        private static List<ProductAttribute> ConvertProductAttributes(AppointmentProduct item)
        {
            if (item.attributes == null)
            {
                return new List<ProductAttribute>();
            }
            return item.attributes.Select(t => new ProductAttribute
            {
                attributeGroup = t.attributeGroup,
                attributeName = t.attributeName,
                attributeValue = t.attributeValue,
                discountPrice = t.discountPrice,
                packageUid = t.packageUid,
                uid = t.productAttributeUid,
                enjoyDiscount = t.enjoyDiscount
            }).ToList();
        }

        private static decimal GetMergeProductQuantity(AppointmentModel appointment, long productUid)
        {
            var product = ProductSettingManager.GetTimingProduct(productUid, null);
            if (product == null)
            {
                return 1;
            }
            int minutes = Convert.ToInt32(Math.Abs((DateTime.Now - Convert.ToDateTime(appointment.beginDateTime)).TotalMinutes));
            return product.getCopies(minutes);
        }

        private static void AddGuiderToCurrentTicketItem(Guider guider)
        {
            if (GlobalProperty.CURRENTTICKETITEM == null || guider == null || guider.UId <= 0)
            {
                return;
            }
            if (GlobalProperty.CURRENTTICKETITEM.GuiderList == null)
            {
                GlobalProperty.CURRENTTICKETITEM.GuiderList = new List<SaleGuider>();
            }
            GlobalProperty.CURRENTTICKETITEM.GuiderList.Add(new SaleGuider
            {
                GuiderJobNumber = guider.JobNumber,
                GuiderName = guider.Name,
                GuiderType = SaleGuiderType.Assistant,
                GuiderUid = guider.UId
            });
        }

        private void CancelMerge()
        {
            SetOperateState(PetFosterageOperateState.Normal);
        }

        /// <summary>
        /// Creates the agreement template if needed and opens it in Notepad when the file exists;
        /// errors are logged and shown. Operate state notifications are raised afterwards in every
        /// case.
        /// </summary>
        private void EditPetFosterageAgreement()
        {
            try
            {
                var templatePath = PetFosteragePrintService.EnsureAgreementTemplate();
                if (File.Exists(templatePath))
                {
                    Process.Start("notepad.exe", templatePath);
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.GetLogger().ErrorAsync(LocalizeExtensions.Localize("打开宠物寄养协议文本出错") + ex.ToString());
                ViewController.Current.ShowMessage(LocalizeExtensions.Localize("打开宠物寄养协议文本出错，请稍后重试！"));
            }
            finally
            {
                RaiseOperateStateChanged();
            }
        }

        /// <summary>
        /// Sets the area to show and runs Refresh; a message appears only when Refresh fails with
        /// text. A set search key still takes precedence inside Refresh.
        /// </summary>
        private void RefreshAfterOperation(long areaUid)
        {
            currentAreaUid = areaUid;
            string msg;
            if (!Refresh(out msg) && !string.IsNullOrEmpty(msg))
            {
                ViewController.Current.ShowMessage(msg);
            }
        }

        /// <summary>
        /// Sets DialogResult to true and closes the appointment window if it is still open, which
        /// hands control to the cashier.
        /// </summary>
        private void CloseForCashier()
        {
            if (ViewController.Current != null
                && ViewController.Current.AppointmentWindowService != null
                && !ViewController.Current.AppointmentWindowService.IsWindowClosed())
            {
                ViewController.Current.AppointmentWindowService.CurrentWindow.DialogResult = true;
                ViewController.Current.AppointmentWindowService.CloseWindow();
            }
        }

        /// <summary>
        /// Finds a room row's table in the shown rooms first, then in all rooms; null when neither
        /// holds it.
        /// </summary>
        private RestaurantTable GetTableByRoom(PetFosterageRealtimeRoomViewModel room)
        {
            if (room == null)
            {
                return null;
            }
            return currentTables.FirstOrDefault(o => o.UId == room.RoomUid)
                ?? allTables.FirstOrDefault(o => o.UId == room.RoomUid);
        }

        /// <summary>
        /// Raises every property that depends on the operate state or on the current picks.
        /// </summary>
        private void RaiseOperateStateChanged()
        {
            RaiseNotifyPropertyChanged("IsChangingTable");
            RaiseNotifyPropertyChanged("IsMergeTable");
            RaiseNotifyPropertyChanged("IsEditAgreementSelected");
            RaiseNotifyPropertyChanged("SelectedOperatePetNames");
        }

        internal void OpenAppointment(RestaurantTable table, AppointmentModel appointment)
        {
            openAppointment(table, appointment, DateTime.Now.Date);
        }

        /// <summary>
        /// Case-insensitive substring test; a null or empty source never matches.
        /// </summary>
        private static bool Contains(string source, string key)
        {
            return !string.IsNullOrEmpty(source) && source.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Builds the label of picked pets: distinct non-empty names joined with an enumeration
        /// comma, prefixed with a count in merge mode. Empty when nothing is picked.
        /// </summary>
        private string BuildSelectedOperatePetNames()
        {
            var selected = new List<AppointmentModel>();
            if (IsChangingTable && changingAppointment != null)
            {
                selected.Add(changingAppointment);
            }
            if (IsMergeTable && mergeAppointments != null)
            {
                selected.AddRange(mergeAppointments);
            }
            var names = selected.Select(BuildAppointmentPetName).Where(o => !string.IsNullOrEmpty(o)).Distinct().ToList();
            if (names.Count == 0)
            {
                return string.Empty;
            }
            if (IsMergeTable)
            {
                return string.Format(LocalizeExtensions.Localize("已选{0}只："), names.Count) + string.Join("、", names.ToArray());
            }
            return LocalizeExtensions.Localize("已选宠物：") + string.Join("、", names.ToArray());
        }

        /// <summary>
        /// Pet type name, two spaces and pet name when a type name exists; otherwise the pet name,
        /// or the customer name when the pet name is empty.
        /// </summary>
        private static string BuildAppointmentPetName(AppointmentModel appointment)
        {
            if (appointment == null)
            {
                return string.Empty;
            }
            if (!string.IsNullOrEmpty(appointment.serviceObjectTypeName))
            {
                return appointment.serviceObjectTypeName + "  " + appointment.serviceObjectName;
            }
            return string.IsNullOrEmpty(appointment.serviceObjectName) ? appointment.customerName : appointment.serviceObjectName;
        }

        /// <summary>
        /// Missing keys count as 0.
        /// </summary>
        private static int GetDictionaryValue(Dictionary<long, int> dic, long key)
        {
            return dic.ContainsKey(key) ? dic[key] : 0;
        }

        /// <summary>
        /// Null, empty or non-numeric text yields 0, which callers treat as no area or no room.
        /// </summary>
        private static long ParseLong(string value)
        {
            long result;
            return long.TryParse(value, out result) ? result : 0L;
        }

        /// <summary>
        /// Prefers the repository from the instance factory; a null result or a failed lookup falls
        /// back to a new default implementation.
        /// </summary>
        private IRestaurantAreaRepsoitory CreateAreaRepository()
        {
            try
            {
                var repository = InstanceFactory.Current.GetInstance<IRestaurantAreaRepsoitory>();
                if (repository != null)
                {
                    return repository;
                }
            }
            catch { }
            return new PeltaLin.Domain.Repositories.Implementations.RestaurantAreaRepsoitory();
        }

        /// <summary>
        /// Same lookup and fallback as CreateAreaRepository, for rooms.
        /// </summary>
        private IRestaurantTableRepository CreateTableRepository()
        {
            try
            {
                var repository = InstanceFactory.Current.GetInstance<IRestaurantTableRepository>();
                if (repository != null)
                {
                    return repository;
                }
            }
            catch { }
            return new PeltaLin.Domain.Repositories.Implementations.RestaurantTableRepository();
        }
    }
}
