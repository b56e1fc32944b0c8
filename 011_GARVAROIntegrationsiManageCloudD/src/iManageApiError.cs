/*
 * Wraps the API error so ToString returns the error's CodeMessage. It returns an empty string when
 * Error or CodeMessage is null. It also holds two error code string constants.
 */
using GARVARO.Integrations.iManageCloud.ApiModel.ApiTypes;

namespace GARVARO.Integrations.iManageCloud.Domain
{
    public class iManageApiError : ApiError
    {
        public override string ToString()
        {
            return Error?.CodeMessage ?? "";
        }
    }

    public static class ApiErrorCode
    {
        public const string InvalidParamater = "NRC_INVALID_PARAM";
        public const string NoRecord = "NRC_NO_RECORD";
    }
}
