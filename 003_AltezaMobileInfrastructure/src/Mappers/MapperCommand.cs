using System;
using Newtonsoft.Json;
using Alteza.Mobile.Infrastructure.Entities;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Infrastructure.Mappers
{
    internal static class MapperCommand
    {
        /// <summary>
        /// When ResultInterrogate is null or empty, wait time, satellite flag, available count and
        /// token keep the defaults of a new ResultInterrogateResponse.
        /// </summary>
        public static CommandResultModel ConvertModelToCommandModel(InterrogateResponse interrogateResponse)
        {
            var commandResultEntity = new CommandResultModel();
            ResultInterrogateResponse resultInterrogate = new ResultInterrogateResponse();
            if (!String.IsNullOrEmpty(interrogateResponse.ResultInterrogate))
            {
                resultInterrogate = JsonConvert.DeserializeObject<ResultInterrogateResponse>(interrogateResponse.ResultInterrogate);
            }
            else
            {
                resultInterrogate = new ResultInterrogateResponse();
            }
            
            commandResultEntity.CodeResponse = interrogateResponse.Accepted;
            commandResultEntity.MessageReply = interrogateResponse.MessageReply;
            // A missing StateInterrogate is reported as false.
            commandResultEntity.State = interrogateResponse.StateInterrogate.HasValue == false ? false : interrogateResponse.StateInterrogate.Value;
            commandResultEntity.Type = CommandModel.CommandType.Interrogate;
            commandResultEntity.WaitTime = resultInterrogate.WaitTime;
            commandResultEntity.IsSatellital = resultInterrogate.IsSatellite;
            commandResultEntity.InterrogationsAvailable = resultInterrogate.InterrogationsAvailable;
            commandResultEntity.Token = resultInterrogate.Token;
            return commandResultEntity;
        }

        /// <summary>
        /// Unlike the overload above, ResultInterrogate is parsed without an emptiness check, so it
        /// must hold a JSON object; "null" deserializes to null and the later reads throw.
        /// </summary>
        public static CommandResultModel ConvertModelToCommandModelSat(InterrogateResponse interrogateResponse)
        {
            var commandResultEntity = new CommandResultModel();
            ResultInterrogateResponse resultInterrogate = new ResultInterrogateResponse();
            resultInterrogate = JsonConvert.DeserializeObject<ResultInterrogateResponse>(interrogateResponse.ResultInterrogate);
            commandResultEntity.CodeResponse = interrogateResponse.Accepted;
            commandResultEntity.MessageReply = interrogateResponse.MessageReply;
            commandResultEntity.State = interrogateResponse.StateInterrogate.HasValue == false ? false : interrogateResponse.StateInterrogate.Value;
            commandResultEntity.Type = CommandModel.CommandType.Interrogate;
            commandResultEntity.WaitTime = resultInterrogate.WaitTime;
            commandResultEntity.IsSatellital = resultInterrogate.IsSatellite;
            commandResultEntity.InterrogationsAvailable = resultInterrogate.InterrogationsAvailable;
            commandResultEntity.Token = resultInterrogate.Token;
            return commandResultEntity;
        }

        /// <summary>
        /// ResultOn must hold a JSON object, and no interrogations are ever reported available
        /// after power on.
        /// </summary>
        public static CommandResultModel ConvertModelToCommandModel(TurnOnResponse turnOnResponse)
        {
            ResultOnResponse resultOnResponse = new ResultOnResponse();
            resultOnResponse = JsonConvert.DeserializeObject<ResultOnResponse>(turnOnResponse.ResultOn);
            var commandResultEntity = new CommandResultModel()
            {
                CodeResponse = turnOnResponse.Accepted,
                MessageReply = turnOnResponse.MessageReply,
                State = turnOnResponse.StateOn,
                Type = CommandModel.CommandType.PowerOn,
                WaitTime = resultOnResponse.WaitTime,
                IsSatellital = resultOnResponse.IsSatellite,
                InterrogationsAvailable = 0
            };

            return commandResultEntity;
        }

        /// <summary>
        /// Power off carries no nested payload, so wait time and satellite flag are fixed at zero
        /// and false.
        /// </summary>
        public static CommandResultModel ConvertModelToCommandModel(TurnOffResponse turnOffResponse)
        {
            var commandResultEntity = new CommandResultModel()
            {
                CodeResponse = turnOffResponse.Accepted,
                MessageReply = turnOffResponse.MessageReply,
                State = turnOffResponse.StateOff,
                Type = CommandModel.CommandType.PowerOff,
                WaitTime = 0,
                IsSatellital = false,
                InterrogationsAvailable = 0
            };

            return commandResultEntity;
        }

        /// <summary>
        /// Response must hold a JSON object. MessageReply and Type are not set here, so they keep
        /// the defaults of a new CommandResultModel.
        /// </summary>
        public static CommandResultModel ConvertModelToCommandModel(CommandValidateResponse commandValidateResponse)
        {
            CommandResponse commandResponse = new CommandResponse();
            commandResponse = JsonConvert.DeserializeObject<CommandResponse>(commandValidateResponse.Response);
            var commandResultEntity = new CommandResultModel()
            {
                CodeResponse = commandValidateResponse.Accepted,
                State = commandResponse.State,
                WaitTime = commandResponse.WaitTime,
                IsSatellital = commandResponse.IsSatellite,
                InterrogationsAvailable = 0,
                Date = commandResponse.Date
            };

            return commandResultEntity;
        }
    }
}
