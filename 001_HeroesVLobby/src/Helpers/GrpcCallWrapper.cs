/*
 * Awaits a unary gRPC call and reports the outcome in a dialog, never rethrowing.
 */
namespace HeroesVLobby.Helpers
{
    using Dialog;
    using Dialog.Enums;
    using Grpc.Core;
    using System;
    using System.Threading.Tasks;

    public class GrpcCallWrapper
    {
        public static async Task Execute<T>(Func<AsyncUnaryCall<T>> func, string successMessage = null)
        {
            try
            {
                // Any exception from the call is caught below and shown with its message; the
                // success dialog appears only when a message was given.
                await func.Invoke();
                if (successMessage != null)
                {
                    DialogManager.Info("Info", successMessage, NativeDialogButtons.Accept);
                }
            }
            catch (Exception ex)
            {
                DialogManager.Error("Fatal error", ex.Message, NativeDialogButtons.Accept);
            }
        }
    }
}
