namespace MelteVan
{
    using System;

    public class Utilities : IDisposable
    {
        private bool disposed = false;

        public Utilities()
        {
            NativeMethods.CommonInit();
        }

        ~Utilities()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            // Dispose of the object
            Dispose(true);

            // Announce to the garbage collector that we don't need this object's finalizer to run
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed && disposing)
            {
            }
            disposed = true;
        }

        /// <summary>
        /// The native result is cast to State without a check, so a code with no matching State
        /// member comes back as that raw value.
        /// </summary>
        public State CallSystemCmd(string command)
        {
            return (State)NativeMethods.idlCallSystemCommand(command);
        }
    }
}
