/*
 * Checks the models' computed properties against fixed inputs, and checks that enum members
 * spelled in two ways share one value, so code that writes one spelling and code that reads the
 * other agree. Session tests build a sign-in time relative to now, so their outcome depends on the
 * lifetime check and not on a fixed date.
 */
using System;
using System.Collections.Generic;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Vehicle;
using Alteza.Mobile.Model.VehicleRoute;
using Xunit;

namespace Alteza.Mobile.Tests.Model
{
    /// <summary>
    /// The computed properties and the enum names that jobs read.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// The sign-in time is shifted back by the given minutes with a token lifetime of 60, so
        /// the assertions below need that lifetime to fall between zero and two minutes.
        /// </summary>
        static SecurityModel SignedIn(double minutesAgo) => new SecurityModel
        {
            DateIn = DateTime.UtcNow.AddMinutes(-minutesAgo),
            TokenNw = new Authorization { Token = "jwt", ExpiresIn = 60 },
        };

        [Fact]
        public void SessionTokenExpiresAfterItsLifetime()
        {
            Assert.False(SignedIn(0).IsTokenExpired);
            Assert.True(SignedIn(2).IsTokenExpired);
            // A session with no TokenNw counts as expired.
            Assert.True(new SecurityModel { DateIn = DateTime.UtcNow }.IsTokenExpired);
        }

        [Fact]
        public void OnlyTheUnitedStatesIsOutsideLatam()
        {
            // Any country id other than UnitedStatesCountryId counts as Latam here, tested with 1.
            Assert.True(new UserModel { CountryId = 1 }.IsLatam);
            Assert.False(new UserModel { CountryId = UserModel.UnitedStatesCountryId }.IsLatam);
        }

        [Fact]
        public void VehicleIsNamedByItsAliasElseItsServiceCode()
        {
            Assert.Equal("Truck", new EventModel { ServiceCode = "ABC123", Alias = "Truck" }.DisplayName);
            // An empty alias falls back to the service code, so the name is never blank while a
            // code is set.
            Assert.Equal("ABC123", new EventModel { ServiceCode = "ABC123", Alias = "" }.DisplayName);
        }

        [Fact]
        public void FilterIsSelectedWhenAnyPartNarrowsTheList()
        {
            // Empty search text alone narrows nothing.
            Assert.False(new FilterDto { SearchText = "" }.IsSelectedFilters);
            Assert.True(new FilterDto { SearchText = "abc" }.IsSelectedFilters);
            // A group list that is set but empty still counts as a selected filter, and so does an
            // empty state list.
            Assert.True(new FilterDto { SelectedGroups = new List<GroupModel>() }.IsSelectedFilters);
            Assert.True(new FilterDto { SelectedStates = new List<StateModel>() }.IsSelectedFilters);
        }

        [Fact]
        public void RouteTotalsSplitMovingFromStoppedTime()
        {
            var route = new VehicleRouteModel
            {
                VehicleRoutesEvents = new List<VehicleRouteEventModel>
                {
                    new VehicleRouteEventModel { State = VehicleState.Movimiento, TimeTm = 30, Distance = 12.5 },
                    new VehicleRouteEventModel { State = VehicleState.Detenido, TimeTm = 10 },
                    new VehicleRouteEventModel { State = VehicleState.Apagado, TimeTm = 5 },
                },
            };

            // Only the Movimiento event counts toward track time: 30.
            Assert.Equal(30, route.TimeOnTrack);
            // The stopped and switched-off events add up to parking time: 10 + 5 = 15.
            Assert.Equal(15, route.TimeOnParking);
            // Distance is summed over all events, and only the moving one carries any: 12.5.
            Assert.Equal(12.5, route.Distance);
            // A route built without events yields zero.
            Assert.Equal(0, new VehicleRouteModel().TimeOnTrack);
        }

        [Fact]
        public void NamesWrittenByOneSideAreTheValuesTheOtherReads()
        {
            // Reported by the services, read by the screens and the filter.
            Assert.Equal(VehicleState.Movement, VehicleState.Movimiento);
            // Parado and Stopped both resolve to Detenido, so any of the three spellings matches
            // the same state.
            Assert.Equal(VehicleState.Stopped, VehicleState.Detenido);
            Assert.Equal(VehicleState.Parado, VehicleState.Detenido);
            Assert.Equal(VehicleState.SinSenial, VehicleState.SinSenal);
            Assert.Equal(VehicleState.OFF, VehicleState.Apagado);
            // Set by the command screens, shown by their views.
            Assert.Equal(CommandStep.TurningOn, CommandStep.TurnOnVehicle);
            Assert.Equal(CommandStep.On, CommandStep.TurnOnVehicleExecute);
            Assert.Equal(CommandStep.NotOff, CommandStep.Unblocked);
            Assert.Equal(CommandModel.CommandType.TurnOn, CommandModel.CommandType.PowerOn);
            Assert.Equal(CommandModel.CommandType.AssignRoute, CommandModel.CommandType.AssignedRoute);
            Assert.Equal(TypePolyline.Complete, TypePolyline.SINGLELINE);
            Assert.Equal(ActionMap.MapReportPolyline, ActionMap.RouteDetail);
            Assert.Equal(AlarmStatus.Attended, AlarmStatus.Attend);
        }

        [Fact]
        public void EachMapOffersItsOwnControls()
        {
            // Masking with & keeps a bit only if the map's set contains it: Watch has
            // LocationCurrent but not Refresh.
            Assert.Equal(MapPermissions.LocationCurrent, PermissionMap.Watch & MapPermissions.LocationCurrent);
            Assert.NotEqual(MapPermissions.Refresh, PermissionMap.Watch & MapPermissions.Refresh);
            // CanTrackVehicles, unlike Watch, includes Refresh.
            Assert.Equal(MapPermissions.Refresh, PermissionMap.CanTrackVehicles & MapPermissions.Refresh);
        }
    }
}
