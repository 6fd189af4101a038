using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Infrastructure.Entities.Dto;
using Alteza.Mobile.Model.Alarm;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Map;

namespace Alteza.Mobile.Infrastructure.Mappers
{
	internal static class MapperAlarms
	{
		public static AlarmAttendModel ConvertToAttendModel(this AlarmAttendResponse alarmAttendResponse)
			=> new AlarmAttendModel
			{
				BusinessName = alarmAttendResponse.BusinessName,
				User = alarmAttendResponse.User,
				IsAttend = alarmAttendResponse.IsAttend,
				Message = alarmAttendResponse.Message,
				LastModified = DateTime.UtcNow
			};

		public static PagingModel MapPager(Paging paging)
			=> new PagingModel
			{
				TotalPages = paging.TotalPages,
				CurrentPage = paging.CurrentPage
			};

		/// <summary>
		/// Each alarm's Location is replaced with a new, empty CoordinateResponse before mapping,
		/// so any coordinates the server sent are discarded.
		/// </summary>
		public static ObservableCollection<AlarmModel> MapToEntity(AlarmListResponse alarmResponses)
		{
			var alarms = new ObservableCollection<AlarmModel>();

			foreach (var alarmResponse in alarmResponses.Alarms)
			{
				alarmResponse.Location = new CoordinateResponse();
				alarms.Add(MapToEntity(alarmResponse));
			}

			return alarms;
		}

		public static ObservableCollection<AlarmModelV2> MapToEntity(this List<AlarmResponseV2> alarmResponses)
		{
			var alarms = new ObservableCollection<AlarmModelV2>();

			foreach (var alarmResponse in alarmResponses)
			{
				// The status is narrowed to a byte before becoming AlarmStatus, so only the low
				// eight bits of the server value survive.
				var status = (AlarmStatus)(byte)alarmResponse.DetailStatus.Status;

				// A QuantityChild of zero is reported as 1, so every alarm counts itself at least
				// once.
				alarms.Add(new AlarmModelV2
				{
					ServiceCode = alarmResponse.ServiceCode,
					Description = alarmResponse.Description,
					EventDate = alarmResponse.EventDate,
					Address = alarmResponse.Address,
					Read = alarmResponse.Read,
					QuantityChild = (short)(alarmResponse.QuantityChild != 0 ? alarmResponse.QuantityChild : 1),
					Detail = new AlarmDetail
					{
						First = new AlarmFirst
						{
							AlarmId = alarmResponse.Detail.First.AlarmId,
							Address = alarmResponse.Detail.First.Address,
							EventDate = alarmResponse.Detail.First.EventDate,
							Coordinates = new Coordinate
							{
								Latitude = alarmResponse.Detail.First.Coordinates.Latitude,
								Longitude = alarmResponse.Detail.First.Coordinates.Longitude
							}
						},
						Last = new AlarmLast
						{
							AlarmId = alarmResponse.Detail.Last.AlarmId,
							Address = alarmResponse.Detail.Last.Address,
							EventDate = alarmResponse.Detail.Last.EventDate,
							Coordinates = new Coordinate
							{
								Latitude = alarmResponse.Detail.Last.Coordinates.Latitude,
								Longitude = alarmResponse.Detail.Last.Coordinates.Longitude
							}
						},
						Alarms = MaplarmMap(alarmResponse.Detail.Alarms)
					},
					Priority = alarmResponse.Priority,
					AttentionRequired = alarmResponse.AttentionRequired,
					TypeId = alarmResponse.TypeId,
					DetailStatus = new AlarmDetailStatus
					{
						UserName = alarmResponse.DetailStatus.UserName,
						Comment = alarmResponse.DetailStatus.Comment,
						Status = status,
						LastModified = alarmResponse.DetailStatus.LastModified
					}
				});
			}

			return alarms;
		}

		/// <summary>
		/// Same mapping as the list overload for a single alarm; Detail, First, Last, their
		/// Coordinates and DetailStatus must all be non-null.
		/// </summary>
		public static AlarmModelV2 MapToEntity(this AlarmResponseV2 alarmResponse)
		{
			var status = (AlarmStatus)(byte)alarmResponse.DetailStatus.Status;

			var model = new AlarmModelV2
			{
				ServiceCode = alarmResponse.ServiceCode,
				Description = alarmResponse.Description,
				EventDate = alarmResponse.EventDate,
				Address = alarmResponse.Address,
				Read = alarmResponse.Read,
				QuantityChild = (short)(alarmResponse.QuantityChild != 0 ? alarmResponse.QuantityChild : 1),
				Detail = new AlarmDetail
				{
					First = new AlarmFirst
					{
						AlarmId = alarmResponse.Detail.First.AlarmId,
						Address = alarmResponse.Detail.First.Address,
						EventDate = alarmResponse.Detail.First.EventDate,
						Coordinates = new Coordinate
						{
							Latitude = alarmResponse.Detail.First.Coordinates.Latitude,
							Longitude = alarmResponse.Detail.First.Coordinates.Longitude
						}
					},
					Last = new AlarmLast
					{
						AlarmId = alarmResponse.Detail.Last.AlarmId,
						Address = alarmResponse.Detail.Last.Address,
						EventDate = alarmResponse.Detail.Last.EventDate,
						Coordinates = new Coordinate
						{
							Latitude = alarmResponse.Detail.Last.Coordinates.Latitude,
							Longitude = alarmResponse.Detail.Last.Coordinates.Longitude
						}
					},
					Alarms = MaplarmMap(alarmResponse.Detail.Alarms)
				},
				Priority = alarmResponse.Priority,
				AttentionRequired = alarmResponse.AttentionRequired,
				TypeId = alarmResponse.TypeId,
				DetailStatus = new AlarmDetailStatus
				{
					UserName = alarmResponse.DetailStatus.UserName,
					Comment = alarmResponse.DetailStatus.Comment,
					Status = status,
					LastModified = alarmResponse.DetailStatus.LastModified
				}
			};
			return model;
		}

		public static AlarmModel MapToEntity(this AlarmResponse model)
		{
			// Null when the server sent no annotations, so Comment below falls back to an empty
			// string.
			var annotations = ConvertToAnnotationsModel(model.Annotations);
			// IsPlatform is always true here, and a missing LastModified takes the device's local
			// time, not UTC.
			return new AlarmModel
			{
				Address = model.Address,
				AttentionRequired = model.AttentionRequired,
				Data = ConvertToInfo(model.Data),
				Description = model.Description,
				EventDate = model.EventDate,
				Id = model.Id,
				IsPlatform = true,
				Location = new LocationModel
				{
					Latitude = model.Location.Latitude,
					Longitude = model.Location.Longitude
				},
				Message = model.Message,
				ServiceCode = model.ServiceCode,
				Status = model.Status,
				Title = model.Title,
				UserName = string.IsNullOrEmpty(model.UserName)
					? string.Empty
					: model.UserName,
				LastModified = model.LastModified ?? DateTime.Now,
				UserAttendFull = model.UserName,
				Read = model.Read,
				Deleted = model.Deleted,
				Annotations = annotations,
				Comment = annotations != null && annotations.Any()
					? annotations.FirstOrDefault().Comment
					: string.Empty,
				AlarmType = new AlarmTypeModel
				{
					Id = model.Type.Id,
					Name = model.Type.Name
				}
			};
		}

		/// <summary>
		/// Any language other than "en" gets the Spanish text for both Description and Message.
		/// </summary>
		public static AlarmModel MapToEntity(this AlertResponse model, string language)
			=> new AlarmModel
			{
				Address = model.Address,
				AttentionRequired = false,
				Data = ConvertToInfo(model.DataDisplay),
				Description = language == "en"
					? model.Detail_En
					: model.Detail_Es,
				EventDate = model.GenerationDate,
				Id = model.Id,
				Location = new LocationModel
				{
					Latitude = model.Latitude,
					Longitude = model.Longitude
				},
				Message = language == "en"
					? model.Detail_En
					: model.Detail_Es,
				Priority = model.Priority,
				Title = model.Title,
				ServiceCode = model.ServiceCode,
				Status = ConvertToStatus(model.State),
				Read = model.Read,
				Deleted = model.Deleted
			};

		internal static OperationAlarmDto ConvertToDto(this List<string> alarmsId, string userName)
			=> new OperationAlarmDto
			{
				AlarmsId = alarmsId,
				UserName = userName
			};

		/// <summary>
		/// Sends one entry per grouped child alarm, pairing each AlarmId with its CorrelationId;
		/// Detail.Alarms must not be null.
		/// </summary>
		internal static AttendAlarmRequest MapToModel(string userName, AlarmModelV2 alarms, string commentAttend, string channel)
		{
			var attendAlarm = new List<AttendAlarmDto>();
			alarms.Detail.Alarms.ForEach(x => attendAlarm.Add(new AttendAlarmDto { AlarmId = x.AlarmId, CorrelationId = x.CorrelationId }));

			var data = new AttendAlarmRequest
			{
				Alarms = attendAlarm,
				Comment = commentAttend,
				Channel = channel,
				UserName = userName,
				AlarmTypeId = alarms.TypeId
			};

			return data;
		}

		/// <summary>
		/// Returns null, not an empty list, when there are no annotations; callers must check for
		/// null.
		/// </summary>
		private static List<AnnotationModel> ConvertToAnnotationsModel(List<AnnotationResponse> annotations)
		{
			List<AnnotationModel> models = null;

			if (annotations != null && annotations.Any())
			{
				models = new List<AnnotationModel>();

				foreach (var annotation in annotations)
				{
					models.Add(new AnnotationModel
					{
						Comment = annotation.Comment,
						Date = annotation.Date,
						Status = annotation.Status,
						UserName = annotation.UserName
					});
				}
			}

			return models;
		}

		/// <summary>
		/// Unlike the annotation conversion, this always returns a list, empty on null or empty
		/// input.
		/// </summary>
		private static List<InfoModel> ConvertToInfo(List<InfoResponse> data)
		{
			var models = new List<InfoModel>();

			if (data != null && data.Any())
			{
				foreach (var response in data)
				{
					models.Add(new InfoModel
					{
						Key = response.Key,
						Value = response.Value
					});
				}
			}

			return models;
		}

		private static List<InfoModel> ConvertToInfo(List<DataDisplayResponse> dataDisplay)
		{
			var models = new List<InfoModel>();

			if (dataDisplay != null && dataDisplay.Any())
			{
				// Keys become "str" plus the lowercased label without hyphens; for example
				// "Fuel-Level" gives "strfuellevel". Label and Type must not be null.
				foreach (var data in dataDisplay)
					models.Add(new InfoModel
					{
						Key = "str" + data.Label.ToLower().Replace("-", string.Empty),
						Value = data.Value,
						Type = data.Type.ToLower()
					});
			}

			return models;
		}

		/// <summary>
		/// Only state 1 maps to Attended; every other value, including 2, gives InProgress.
		/// </summary>
		private static AlarmStatus ConvertToStatus(int state)
		{
			var status = AlarmStatus.InProgress;

			switch (state)
			{
				case 1:
					status = AlarmStatus.Attended;
					break;
				case 2:
					status = AlarmStatus.InProgress;
					break;
			}

			return status;
		}

		private static List<AlarmMap> MaplarmMap(List<AlarmMapResponse> alarmMapResponses)
		{
			var list = new List<AlarmMap>();

			foreach (var item in alarmMapResponses)
			{
				list.Add(new AlarmMap
				{
					AlarmId = item.AlarmId,
					CorrelationId = item.CorrelationId,
					Address = item.Address,
					EventDate = item.EventDate,
					Coordinates = new Coordinate
					{
						Latitude = item.Coordinates.Latitude,
						Longitude = item.Coordinates.Longitude
					}
				});
			}

			return list;
		}

		/// <summary>
		/// A live alarm message becomes a single-child AlarmModelV2 marked Identified and unread,
		/// with only Last filled in; First stays unset.
		/// </summary>
		public static AlarmModelV2 MapToEntity(AlarmMessageResponse alarmMessageResponse)
		{
			return new AlarmModelV2
			{
				Address = alarmMessageResponse.Address,
				AttentionRequired = alarmMessageResponse.AttentionRequired,
				Description = alarmMessageResponse.Description,
				TypeId = Convert.ToInt16(alarmMessageResponse.Type.Id),
				EventDate = alarmMessageResponse.EventDate,
				Read = false,
				ServiceCode = alarmMessageResponse.ServiceCode,
				Priority = alarmMessageResponse.Priority,
				DetailStatus = new AlarmDetailStatus
				{
					Status = AlarmStatus.Identified,
				},
				QuantityChild = 1,
				Detail = new AlarmDetail
				{
					Last = new AlarmLast
					{
						Address = alarmMessageResponse.Address,
						AlarmId = alarmMessageResponse.AlarmId,
						EventDate = alarmMessageResponse.EventDate,
						Coordinates = new Coordinate
						{
							Latitude = alarmMessageResponse.Location.Latitude,
							Longitude = alarmMessageResponse.Location.Longitude
						}
					},
					Alarms = new List<AlarmMap>
					{
						new AlarmMap
						{
							Address = alarmMessageResponse.Address,
							AlarmId = alarmMessageResponse.AlarmId,
							EventDate = alarmMessageResponse.EventDate,
							CorrelationId = alarmMessageResponse.CorrelationId,
							Coordinates = new Coordinate
							{
								Latitude = alarmMessageResponse.Location.Latitude,
								Longitude = alarmMessageResponse.Location.Longitude
							}
						}
					}
				}
			};
		}

		public static AlarmAttendMessage MapToEntity(AlarmAttendMessageResponse alarmAttendMessageResponse)
		{
			return new AlarmAttendMessage
			{
				Alarms = alarmAttendMessageResponse.Alarms,
				Source = (AlarmAttendMessage.Type)alarmAttendMessageResponse.Source,
				Status = new AlarmDetailStatus
				{
					UserName = alarmAttendMessageResponse.Status.UserName,
					Comment = alarmAttendMessageResponse.Status.Comment,
					LastModified = alarmAttendMessageResponse.Status.LastModified,
					Status = (AlarmStatus)(byte)alarmAttendMessageResponse.Status.Status
				},
				Users = alarmAttendMessageResponse.Users
			};
		}
	}
}
