using System;
using System.Linq;
using System.Reflection;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;
using PeltaLin.PetFosterageModule.ViewModels;
using PosTouch;
using PosTouch.DAL;
using Xunit;
using static PeltaLin.Tests.PetFosterage.PetFosterageFixture;

namespace PeltaLin.Tests.PetFosterage
{
    /// <summary>The realtime board, through the PeltaLin API stand-in (counts and open stays per area)
    /// and the appointment service (search).</summary>
    [Collection("pos client services")]
    public class RealtimeBoardTests
    {
        private readonly PetFosterageRealtimeViewModel board;

        public RealtimeBoardTests()
        {
            var now = DateTime.Now.Date;
            var deleted = Stay(4, 2002, 102, now, now.AddDays(1), "赵六");
            deleted.status = -1;
            Reset(Stay(1, 1001, 101, now, now.AddDays(2), "张三", 9001, "咪咪", 10),
                  Stay(2, 1002, 101, now, now.AddDays(2), "李四", 9002, "旺财"),
                  Stay(3, 2001, 102, now, now.AddDays(3), "张三", 9001, "大黄", 10),
                  deleted);
            PetFosterageRealtimeViewModel created = null;
            created = new PetFosterageRealtimeViewModel((t, a, d) => { }, () => created.Refresh(out _));
            board = created;
        }

        [Fact]
        public void StateFilterAndSearchPickTheStaysShown()
        {
            Assert.True(board.Refresh(out var msg), msg);
            Assert.Equal(new[] { "猫房 2/2", "狗房 1/3" }, board.AreaRows.Select(o => o.AreaName + " " + o.CountText));
            Assert.Equal(new[] { "咪咪", "旺财" }, board.RoomRows.Select(o => o.PetName));

            // Checked-in stays only.
            board.CurrentTableStateOption = board.TableStateOptions.Single(o => o.TableState == 10);
            Assert.Equal(new[] { "猫房 1/2", "狗房 1/3" }, board.AreaRows.Select(o => o.AreaName + " " + o.CountText));
            Assert.Equal(new[] { true, false }, board.RoomRows.Select(o => o.HasAppointment));

            // A search spans the areas: the rooms of the member's stays.
            board.SearchKey = "张三";
            Assert.True(board.Refresh(out msg), msg);
            Assert.Equal("搜索结果 2条", board.AreaRows[0].AreaName + " " + board.AreaRows[0].CountText);
            Assert.Equal(new[] { "C1", "D1" }, board.RoomRows.Select(o => o.RoomName));
        }

        [Fact]
        public void MergeTakesTheStaysOfOneMemberIntoOneCheckout()
        {
            board.SearchKey = "张三";
            board.Refresh(out _);
            board.MergeCommand.Execute(null);
            foreach (var room in board.RoomRows.ToList())
            {
                room.OpenCommand.Execute(null);
            }
            Assert.Equal("已选2只：咪咪、大黄", board.SelectedOperatePetNames);

            board.SearchKey = "";
            board.Refresh(out _);
            board.RoomRows.Single(o => o.RoomName == "C2").OpenCommand.Execute(null);
            Assert.Contains("所选宠物不属于同一个会员，请重新选择", ViewController.Current.Messages);
            Assert.Equal("已选2只：咪咪、大黄", board.SelectedOperatePetNames);

            // One checkout: both stays' lines on the client's cart, tied to one ticket (MergeConfirmCommand does
            // this, then closes the client's WPF appointment window, which Mono lacks).
            var ticket = new object[] { ObjectsContainer.GetObject<IPetAppointmentShoppingcartBridge>(true), false, null };
            Assert.True((bool)typeof(PetFosterageRealtimeViewModel).GetMethod("BuildMergeTicket", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(board, ticket), (string)ticket[2]);
            Assert.Equal(new[] { 501L, 501L }, GlobalProperty.CURRENTTICKET.Items.Select(o => o.BelongProduct.uId));
            Assert.Equal(new long?[] { 1, 3 }, AppointmentStatusService.Rows.Select(o => o.AppointmentUId));
            Assert.Single(AppointmentStatusService.Rows.Select(o => o.AppointmentTicketUId).Distinct());

            board.MergeCancelCommand.Execute(null);
            Assert.Equal("", board.SelectedOperatePetNames);
        }
    }
}
