using System;
using System.Linq;
using PeltaLin.Domain.Objects;
using PeltaLin.PetFosterageModule.ViewModels;
using Xunit;
using static PeltaLin.Tests.PetFosterage.PetFosterageFixture;

namespace PeltaLin.Tests.PetFosterage
{
    /// <summary>The calendar board, rooms by day from the server's stays (sample rooms: 猫房 C1 C2, 狗房 D1 D2 D3).</summary>
    [Collection("pos client services")]
    public class CalendarBoardTests
    {
        private static readonly DateTime Day = new DateTime(2030, 5, 1);

        public CalendarBoardTests()
        {
            var other = Stay(5, 1002, 101, Day, Day.AddDays(1), "非寄养");
            other.appointmentType = 0;
            var deleted = Stay(6, 1002, 101, Day, Day.AddDays(1), "已作废");
            deleted.status = -1;
            Reset(Stay(1, 1001, 101, Day.AddHours(12), Day.AddDays(2).AddHours(12), "张三", pet: "咪咪"),
                  Stay(2, null, null, Day.AddDays(1).AddHours(10), Day.AddDays(1).AddHours(18), "李四"),
                  Stay(3, 2001, 102, Day.AddDays(1).AddHours(12), Day.AddDays(3).AddHours(12), "王五"),
                  other, deleted);
        }

        [Fact]
        public void RowsAndSummaryComeFromTheStaysOfEachDay()
        {
            var opened = new System.Collections.Generic.List<Tuple<RestaurantTable, AppointmentModel, DateTime>>();
            var calendar = new PetFosterageCalendarViewModel((t, a, d) => opened.Add(Tuple.Create(t, a, d)), null, Day);

            Assert.True(calendar.Refresh("", out var msg), msg);

            Assert.Equal(new[] { 1, 3, 2, 1, 0, 0, 0, 0 }, calendar.DateColumns.Select(o => o.Count));
            Assert.Equal(new[] { "未排房", "空房", "在住" }, calendar.SummaryRows.Select(o => o.Title));
            Assert.Equal(new[] { 0, 1, 0, 0, 0, 0, 0, 0 }, calendar.SummaryRows[0].Counts.Select(o => o.Count));
            Assert.Equal(new[] { 4, 3, 3, 4, 5, 5, 5, 5 }, calendar.SummaryRows[1].Counts.Select(o => o.Count));
            Assert.Equal(new[] { 1, 2, 2, 1, 0, 0, 0, 0 }, calendar.SummaryRows[2].Counts.Select(o => o.Count));

            // Reserved rooms only (the default), area by area.
            Assert.Equal(new[] { "C1", "D1" }, calendar.RoomRows.Select(o => o.RoomName));
            Assert.Equal("总房量 3 间", calendar.RoomRows[1].TotalRoomText);
            var c1 = calendar.RoomRows[0].Cells;
            Assert.Equal(new[] { true, true, true, false }, c1.Take(4).Select(o => o.HasAppointment));
            Assert.Equal("张三" + Environment.NewLine + "咪咪" + Environment.NewLine + "05.01-05.03", c1[0].DisplayText);

            c1[3].OpenCommand.Execute(null);
            Assert.Equal(1001, opened.Single().Item1.UId);
            Assert.Null(opened.Single().Item2);
            Assert.Equal(Day.AddDays(3), opened.Single().Item3);
        }

        [Fact]
        public void FiltersPickRoomsAndTheSearchPicksStays()
        {
            var calendar = new PetFosterageCalendarViewModel((t, a, d) => { }, null, Day);
            calendar.Refresh("", out _);

            calendar.IsShowEmptyRooms = true;
            Assert.Equal(new[] { "C2", "D2", "D3" }, calendar.RoomRows.Select(o => o.RoomName));
            calendar.IsShowAllRooms = true;
            Assert.Equal(5, calendar.RoomRows.Count);

            // Searching goes back to reserved rooms of all areas, with only the matching stays.
            calendar.Refresh("王五", out _);
            Assert.True(calendar.IsShowReservedRooms);
            Assert.Equal(new[] { "D1" }, calendar.RoomRows.Select(o => o.RoomName));
            Assert.Equal(new[] { 0, 1, 1, 1, 0, 0, 0, 0 }, calendar.SummaryRows[2].Counts.Select(o => o.Count));

            // An area keeps its own rooms; paging moves the days shown.
            calendar.CurrentAreaUid = 101;
            calendar.MoveDate(1);
            calendar.Refresh("", out _);
            Assert.Equal(new[] { "C1" }, calendar.RoomRows.Select(o => o.RoomName));
            Assert.Equal(new[] { 1, 1, 0, 0, 0, 0, 0, 0 }, calendar.DateColumns.Select(o => o.Count));
        }
    }
}
